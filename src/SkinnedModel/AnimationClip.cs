using System;
using System.Collections.Generic;

namespace SkinnedModel
{
    /// <summary>
    /// An animation ("Take 001"): all the keyframes of all the bones, sorted by time.
    /// </summary>
    public class AnimationClip
    {
        public AnimationClip(TimeSpan duration, List<Keyframe> keyframes)
        {
            Duration = duration;
            Keyframes = keyframes;
        }

        public TimeSpan Duration { get; private set; }
        public List<Keyframe> Keyframes { get; private set; }
    }
}
