using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace SkinnedModel
{
    /// <summary>
    /// The skinning data the content pipeline stores in Model.Tag of a skinned model.
    /// </summary>
    public class SkinningData
    {
        public SkinningData(Dictionary<string, AnimationClip> animationClips, List<Matrix> bindPose,
                            List<Matrix> inverseBindPose, List<int> skeletonHierarchy)
        {
            AnimationClips = animationClips;
            BindPose = bindPose;
            InverseBindPose = inverseBindPose;
            SkeletonHierarchy = skeletonHierarchy;
        }

        public Dictionary<string, AnimationClip> AnimationClips { get; private set; }

        // Bind pose of each bone relative to its parent bone.
        public List<Matrix> BindPose { get; private set; }

        // Inverse of each bone's absolute bind pose.
        public List<Matrix> InverseBindPose { get; private set; }

        // Index of the parent of each bone (-1 for the root).
        public List<int> SkeletonHierarchy { get; private set; }
    }
}
