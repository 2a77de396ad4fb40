using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace ColladaReader
{
    /// <summary>
    /// Reads an animation as a fixed 71-bone set. The field order here must match the order the
    /// content was written in.
    /// </summary>
    public class AvatarAnimationReader : ContentTypeReader<AvatarColladaAnimation>
    {
        /// <summary>
        /// Every animation is read as exactly this many bones, one block each, in index order.
        /// </summary>
        public const int BoneCount = 71;

        protected override AvatarColladaAnimation Read(ContentReader input, AvatarColladaAnimation existingInstance)
        {
            // Total frame count. Every bone gets arrays of this length, whatever its own stored
            // count is.
            int iFrames = input.ReadInt32();

            AvatarColladaAnimation.SFrame[] aFrames = new AvatarColladaAnimation.SFrame[BoneCount];

            // Read the animation data from the file
            int s = input.ReadInt32();
            // When this value is zero or negative, no bone data is read and the array keeps its
            // default entries.
            if (s > 0)
            {
                for (int iBone = 0; iBone < aFrames.Length; iBone++)
                {
                    // Read the number of frames stored for this bone
                    int numFramesIn = input.ReadInt32();
                    // Per bone, the layout is a stored frame count followed by that many matrices,
                    // one for each frame.
                    aFrames[iBone] = new AvatarColladaAnimation.SFrame();
                    aFrames[iBone].translation = new Vector3[iFrames];
                    aFrames[iBone].rotation = new Quaternion[iFrames];

                    for (int f = 0; f < iFrames; f++)
                    {
                        // Bones with fewer stored frames than the total are padded. For example,
                        // with 10 total frames and 6 stored, frames 6 to 9 become identity
                        // rotation and zero translation.
                        if (f < numFramesIn)
                        {
                            // Read in the bone matrix
                            Matrix bMatrix = input.ReadMatrix();
                            // Decompose the bone matrix into quaternions and translations
                            aFrames[iBone].rotation[f] = Quaternion.CreateFromRotationMatrix(bMatrix);
                            // The translation comes straight from the matrix. The rotation is
                            // extracted from the same matrix above.
                            aFrames[iBone].translation[f] = bMatrix.Translation;

                        }
                        else
                        {
                            // Fill the remaining frames with the identity transform
                            aFrames[iBone].rotation[f] = Quaternion.Identity;
                            // Padded frames hold no rotation or translation.
                            aFrames[iBone].translation[f] = Vector3.Zero;

                        }
                    }
                }

                // Make Z the up axis instead of Y.
                for (int y = 0; y < aFrames[0].rotation.Length; y++)
                {
                    // Only bone 0 is adjusted, across all frames: its rotation is followed by the
                    // axis change.
                    aFrames[0].rotation[y] = Quaternion.Concatenate(aFrames[0].rotation[y], Quaternion.CreateFromYawPitchRoll(0, MathHelper.ToRadians(-90), 0));
                }
            }

            // The frame count is passed along with the per-bone arrays, whose lengths all equal it
            // when data was read.
            return new AvatarColladaAnimation(aFrames, iFrames);
        }
    }
}
