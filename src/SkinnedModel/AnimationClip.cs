/*
 * Holds an animation's total duration and its keyframe list, both set once by the constructor and
 * exposed read-only. The list reference is stored as given, so later changes to it show through
 * Keyframes.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using System;

namespace SkinnedModel
{
    public class AnimationClip
    {
        TimeSpan durationValue;
        IList<Keyframe> keyframesValue;

        public AnimationClip(TimeSpan duration, IList<Keyframe> keyframes)
        {
            durationValue = duration;
            keyframesValue = keyframes;
        }

        public TimeSpan Duration
        {
            get { return durationValue; }
        }

        public IList<Keyframe> Keyframes
        {
            get { return keyframesValue; }
        }
    }
}
