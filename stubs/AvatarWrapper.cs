// Plain stand-in for the console's avatar renderer, which neither MonoGame nor any served package
// has. It holds what the game sets and draws nothing.
using Microsoft.Xna.Framework;

namespace AvatarWrapper
{
    public enum AvatarGenderNeutralAnimationPreset
    {
        Celebrate
    }

    public class Avatar
    {
        public Vector3 Position;
        public Vector3 Rotation;
        public Matrix View;
        public float Scale;

        public void StartAnimation(AvatarGenderNeutralAnimationPreset preset, bool loop)
        {
        }
    }
}
