using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace SkinnedModel
{
    /// <summary>
    /// Plays the clip of a skinned model keyframe by keyframe (as the XNA Skinned Model sample does),
    /// looping inside the named keyframe range (actionClip) chosen with SetActionClip.
    /// </summary>
    public class AnimationPlayer
    {
        public List<actionClip> actionClips = new List<actionClip>();
        public actionClip currentActionClip;

        // Index in the clip's keyframes of the next keyframe to apply.
        public int currentKeyframe;

        AnimationClip currentClipValue;
        TimeSpan currentTimeValue;
        SkinningData skinningDataValue;
        Matrix[] boneTransforms;
        Matrix[] worldTransforms;
        Matrix[] skinTransforms;

        public AnimationPlayer(SkinningData skinningData)
        {
            skinningDataValue = skinningData;
            boneTransforms = new Matrix[skinningData.BindPose.Count];
            worldTransforms = new Matrix[skinningData.BindPose.Count];
            skinTransforms = new Matrix[skinningData.BindPose.Count];
        }

        public void StartClip(AnimationClip clip)
        {
            currentClipValue = clip;
            currentTimeValue = TimeSpan.Zero;
            currentKeyframe = 0;
            skinningDataValue.BindPose.CopyTo(boneTransforms, 0);
        }

        /// <summary>
        /// Jumps to the first keyframe of the named range.
        /// </summary>
        public void SetActionClip(string identifier)
        {
            currentActionClip = actionClips.Find(clip => clip.identifier == identifier);
            currentKeyframe = currentActionClip.start;
            currentTimeValue = KeyframeTime(currentKeyframe);
        }

        /// <summary>
        /// Advances the time and applies the keyframes reached; past the end of the current range
        /// it goes back to the range's start.
        /// </summary>
        public void UpdateByKeyframe(TimeSpan time, bool relativeToCurrentTime, Matrix rootTransform)
        {
            if (relativeToCurrentTime)
                time += currentTimeValue;
            currentTimeValue = time;

            List<Keyframe> keyframes = currentClipValue.Keyframes;
            while (KeyframeTime(currentKeyframe) <= currentTimeValue)
            {
                Keyframe keyframe = keyframes[currentKeyframe % keyframes.Count];
                boneTransforms[keyframe.Bone] = keyframe.Transform;
                if (++currentKeyframe > currentActionClip.end)
                {
                    currentKeyframe = currentActionClip.start;
                    currentTimeValue = KeyframeTime(currentKeyframe);
                    break;
                }
            }

            worldTransforms[0] = boneTransforms[0] * rootTransform;
            for (int bone = 1; bone < worldTransforms.Length; bone++)
                worldTransforms[bone] = boneTransforms[bone] * worldTransforms[skinningDataValue.SkeletonHierarchy[bone]];

            for (int bone = 0; bone < skinTransforms.Length; bone++)
                skinTransforms[bone] = skinningDataValue.InverseBindPose[bone] * worldTransforms[bone];
        }

        // Time of a keyframe; a range reaching past the clip's last keyframe plays the clip again.
        TimeSpan KeyframeTime(int keyframe)
        {
            int count = currentClipValue.Keyframes.Count;
            return currentClipValue.Keyframes[keyframe % count].Time + TimeSpan.FromTicks(currentClipValue.Duration.Ticks * (keyframe / count));
        }

        /// <summary>
        /// The player's own array of bone matrices, updated in place by UpdateByKeyframe.
        /// </summary>
        public Matrix[] GetSkinTransforms()
        {
            return skinTransforms;
        }
    }
}
