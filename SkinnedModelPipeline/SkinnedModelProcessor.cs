/*
 * Builds skinning data for a skinned model at content build time. It finds the skeleton and bakes
 * the transforms of non-bone nodes into their geometry. It then flattens the bones into one
 * indexed list, recording each bone's parent-relative bind pose, inverse absolute bind pose and
 * parent index, and merges each animation's channels into one time-sorted keyframe list per clip.
 * The result rides in Model.Tag, and the writer serializes it in the order the runtime reader
 * expects.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content.Pipeline;
using Microsoft.Xna.Framework.Content.Pipeline.Graphics;
using Microsoft.Xna.Framework.Content.Pipeline.Processors;
using Microsoft.Xna.Framework.Content.Pipeline.Serialization.Compiler;

namespace SkinnedModel
{
    /// <summary>
    /// A ModelProcessor drawing with SkinnedEffect that stores the skeleton and its animations
    /// ("Take 001") as SkinningData in Model.Tag.
    /// </summary>
    [ContentProcessor(DisplayName = "Skinned Model Processor")]
    public class SkinnedModelProcessor : ModelProcessor
    {
        /// <summary>
        /// The attribute and a getter that ignores its setter keep SkinnedEffect as the effect,
        /// whatever the build settings assign.
        /// </summary>
        [DefaultValue(MaterialProcessorDefaultEffect.SkinnedEffect)]
        public override MaterialProcessorDefaultEffect DefaultEffect
        {
            get { return MaterialProcessorDefaultEffect.SkinnedEffect; }
            set { }
        }

        public override ModelContent Process(NodeContent input, ContentProcessorContext context)
        {
            BoneContent skeleton = MeshHelper.FindSkeleton(input);
            if (skeleton == null)
                throw new InvalidContentException("Input skeleton not found.");
            // Baking runs before base.Process, so the meshes it builds already carry the flattened
            // geometry.
            FlattenTransforms(input, skeleton);

            // FlattenSkeleton lists bones depth-first from the root, so each parent comes before
            // its children. Positions in this list are the bone numbers used by keyframes, the
            // hierarchy and the player.
            IList<BoneContent> bones = MeshHelper.FlattenSkeleton(skeleton);
            List<Matrix> bindPose = new List<Matrix>();
            List<Matrix> inverseBindPose = new List<Matrix>();
            List<int> skeletonHierarchy = new List<int>();
            foreach (BoneContent bone in bones)
            {
                bindPose.Add(bone.Transform);
                // Inverting the absolute pose maps a bind-pose vertex into the bone's local space;
                // the player later multiplies this by the bone's animated world matrix.
                inverseBindPose.Add(Matrix.Invert(bone.AbsoluteTransform));
                // IndexOf gives -1 when the parent is not a bone in the list, as for the root.
                skeletonHierarchy.Add(bones.IndexOf(bone.Parent as BoneContent));
            }

            Dictionary<string, AnimationClip> animationClips = new Dictionary<string, AnimationClip>();
            foreach (KeyValuePair<string, AnimationContent> animation in skeleton.Animations)
            {
                List<Keyframe> keyframes = new List<Keyframe>();
                foreach (KeyValuePair<string, AnimationChannel> channel in animation.Value.Channels)
                {
                    // Channels are matched to bones by name, and the matching bone's list position
                    // becomes each keyframe's bone number.
                    int boneIndex = bones.IndexOf(bones.First(bone => bone.Name == channel.Key));
                    foreach (AnimationKeyframe keyframe in channel.Value)
                        keyframes.Add(new Keyframe(boneIndex, keyframe.Time, keyframe.Transform));
                }
                // Keyframes of all channels are merged and sorted by time, because the player
                // walks them with a single index. OrderBy is stable, so keyframes with equal times
                // keep their channel order.
                animationClips.Add(animation.Key, new AnimationClip(animation.Value.Duration, keyframes.OrderBy(k => k.Time).ToList()));
            }

            // base.Process builds the drawable model, and Tag carries the skinning data to
            // SkinningDataWriter.
            ModelContent model = base.Process(input, context);
            model.Tag = new SkinningData(animationClips, bindPose, inverseBindPose, skeletonHierarchy);
            return model;
        }

        // Bakes the transforms of the non-bone nodes into their geometry: skinned meshes are drawn by bones only.
        static void FlattenTransforms(NodeContent node, BoneContent skeleton)
        {
            foreach (NodeContent child in node.Children)
            {
                // The skeleton subtree is skipped so that bone transforms stay as the animation
                // data expects.
                if (child == skeleton)
                    continue;
                // TransformScene applies the node's transform to everything beneath it. Resetting
                // the node to identity afterwards keeps that transform from being applied twice.
                MeshHelper.TransformScene(child, child.Transform);
                child.Transform = Matrix.Identity;
                FlattenTransforms(child, skeleton);
            }
        }
    }

    [ContentTypeWriter]
    public class SkinningDataWriter : ContentTypeWriter<SkinningData>
    {
        protected override void Write(ContentWriter output, SkinningData value)
        {
            // Layout: clip count, then per clip its name, duration ticks and keyframe count, then
            // each keyframe's bone, time ticks and matrix. SkinningDataReader reads in the same
            // order.
            output.Write(value.AnimationClips.Count);
            foreach (KeyValuePair<string, AnimationClip> clip in value.AnimationClips)
            {
                output.Write(clip.Key);
                output.Write(clip.Value.Duration.Ticks);
                output.Write(clip.Value.Keyframes.Count);
                foreach (Keyframe keyframe in clip.Value.Keyframes)
                {
                    output.Write(keyframe.Bone);
                    output.Write(keyframe.Time.Ticks);
                    output.Write(keyframe.Transform);
                }
            }

            // One count covers all three bone lists, which the processor fills to equal length.
            output.Write(value.BindPose.Count);
            for (int bone = 0; bone < value.BindPose.Count; bone++)
            {
                output.Write(value.BindPose[bone]);
                output.Write(value.InverseBindPose[bone]);
                output.Write(value.SkeletonHierarchy[bone]);
            }
        }

        // The game's assembly is AvalonLegend.
        public override string GetRuntimeReader(TargetPlatform targetPlatform)
        {
            // Assembly-qualified names tell the runtime content manager which reader and type to
            // load.
            return "SkinnedModel.SkinningDataReader, AvalonLegend";
        }

        public override string GetRuntimeType(TargetPlatform targetPlatform)
        {
            return "SkinnedModel.SkinningData, AvalonLegend";
        }
    }
}
