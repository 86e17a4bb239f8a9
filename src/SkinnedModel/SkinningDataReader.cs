/*
 * Rebuilds SkinningData from the binary layout written by SkinningDataWriter. Clips come first,
 * each with its name, duration ticks and keyframes, then one record per bone holding the bind
 * pose, inverse bind pose and parent index. Fields must be read in exactly the written order,
 * since nothing in the stream marks where one ends.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace SkinnedModel
{
    /// <summary>
    /// Reads the SkinningData written by SkinnedModelPipeline's SkinningDataWriter.
    /// </summary>
    public class SkinningDataReader : ContentTypeReader<SkinningData>
    {
        protected override SkinningData Read(ContentReader input, SkinningData existingInstance)
        {
            Dictionary<string, AnimationClip> animationClips = new Dictionary<string, AnimationClip>();
            // A count of zero skips the loop and leaves the dictionary empty.
            for (int clips = input.ReadInt32(); clips > 0; clips--)
            {
                string name = input.ReadString();
                TimeSpan duration = new TimeSpan(input.ReadInt64());
                List<Keyframe> keyframes = new List<Keyframe>();
                // C# evaluates arguments left to right, so the bone, time and matrix are read in
                // their written order.
                for (int keys = input.ReadInt32(); keys > 0; keys--)
                    keyframes.Add(new Keyframe(input.ReadInt32(), new TimeSpan(input.ReadInt64()), input.ReadMatrix()));
                animationClips.Add(name, new AnimationClip(duration, keyframes));
            }

            List<Matrix> bindPose = new List<Matrix>();
            List<Matrix> inverseBindPose = new List<Matrix>();
            List<int> skeletonHierarchy = new List<int>();
            for (int bones = input.ReadInt32(); bones > 0; bones--)
            {
                bindPose.Add(input.ReadMatrix());
                inverseBindPose.Add(input.ReadMatrix());
                skeletonHierarchy.Add(input.ReadInt32());
            }
            return new SkinningData(animationClips, bindPose, inverseBindPose, skeletonHierarchy);
        }
    }
}
