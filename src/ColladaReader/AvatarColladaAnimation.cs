using Microsoft.Xna.Framework;

namespace ColladaReader
{
    /// <summary>
    /// Holds an avatar animation as read by AvatarAnimationReader: one frame set per bone and the
    /// total frame count.
    /// </summary>
    public class AvatarColladaAnimation
    {
        /// <summary>
        /// One bone's translation and rotation for every frame.
        /// </summary>
        public struct SFrame
        {
            public Vector3[] translation;
            public Quaternion[] rotation;
        }

        SFrame[] framesValue;
        int frameCountValue;

        public AvatarColladaAnimation(SFrame[] frames, int frameCount)
        {
            framesValue = frames;
            frameCountValue = frameCount;
        }

        public SFrame[] Frames
        {
            get { return framesValue; }
        }

        public int FrameCount
        {
            get { return frameCountValue; }
        }
    }
}
