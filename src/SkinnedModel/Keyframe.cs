/*
 * Stores one keyframe: a bone index, the time it applies at and that bone's transform matrix. All
 * three are fixed by the constructor and exposed only through read-only properties.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
#endregion

namespace SkinnedModel
{
    public class Keyframe
    {
        private int boneValue;
        private TimeSpan timeValue;
        private Matrix transformValue;

        public Keyframe(int bone, TimeSpan time, Matrix transform)
        {
            boneValue = bone;
            timeValue = time;
            transformValue = transform;
        }

        public int Bone
        {
            get { return boneValue; }
        }

        public TimeSpan Time
        {
            get { return timeValue; }
        }

        public Matrix Transform
        {
            get { return transformValue; }
        }
    }
}
