/*
 * Rebuilds SkinningData at load time by reading four objects in written order: the string-keyed
 * clip dictionary, the bind pose, the inverse bind pose and the skeleton hierarchy. ReadObject
 * hands each dictionary value to the reader registered for AnimationClip. existingInstance is
 * unused.
 */
namespace SkinnedModel
{
    using System.Collections.Generic;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Content;
    using Microsoft.Xna.Framework.Graphics;


    /// <summary>
    /// Custom content pipeline data reader for SkinningData owner.
    /// </summary>
    public class SkinningDataReader : ContentTypeReader<SkinningData>
    {
        protected override SkinningData Read(ContentReader input, SkinningData existingInstance)
        {
            IDictionary<string, AnimationClip> animationClips = input.ReadObject<IDictionary<string, AnimationClip>>();
            IList<Matrix> bindPose = input.ReadObject<IList<Matrix>>();
            IList<Matrix> inverseBindPose = input.ReadObject<IList<Matrix>>();
            IList<int> skeletonHierarchy = input.ReadObject<IList<int>>();

            return new SkinningData(animationClips, bindPose, inverseBindPose, skeletonHierarchy);
        }
    }
}
