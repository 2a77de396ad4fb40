/*
 * Rebuilds a Keyframe at load time by reading, in written order, its bone index, its time and its
 * transform matrix, then passing them to the constructor. existingInstance is ignored.
 */
namespace SkinnedModel
{
    using System;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Content;
    using Microsoft.Xna.Framework.Graphics;


    /// <summary>
    /// Custom content pipeline data reader for animation keyframes.
    /// </summary>
    public class KeyframeReader : ContentTypeReader<Keyframe>
    {
        protected override Keyframe Read(ContentReader input, Keyframe existingInstance)
        {
            int bone = input.ReadObject<int>();
            TimeSpan time = input.ReadObject<TimeSpan>();
            Matrix transform = input.ReadObject<Matrix>();

            return new Keyframe(bone, time, transform);
        }
    }
}
