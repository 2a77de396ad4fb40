using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace AstroTaxi.Tests
{
    /// <summary>
    /// Flies a taxi with the virtual pad's left stick and B: up from a platform, gear up, across at
    /// a safe height, gear down above the target and down slowly onto it.
    /// </summary>
    class Autopilot
    {
        readonly GameDriver game;
        readonly int pad;
        bool gearButtonDown;

        public Autopilot(GameDriver game, int pad = 0)
        {
            this.game = game;
            this.pad = pad;
        }

        /// <summary>
        /// The speed towards a height that can still be braked to zero on arrival.
        /// </summary>
        static float SpeedTowards(float distance, float maximum)
        {
            return Math.Sign(distance) * Math.Min(maximum, (float)Math.Sqrt(2 * 0.0001f * Math.Abs(distance)));
        }

        /// <summary>
        /// One frame towards the platform, crossing at cruiseY; true while the taxi stands on it.
        /// </summary>
        public bool FlyTo(Taxi taxi, Platform platform, float cruiseY)
        {
            Vector2 position = taxi.getPosition();
            Vector2 speed = taxi.getSpeed();
            Rectangle target = platform.getCollisionRectangle();
            float targetX = target.Center.X - taxi.getCollisionRectangle().Width / 2;
            float targetY = target.Top - taxi.getCollisionRectangle().Height + 2;
            // With the gear down the taxi keeps its sideways drift, so it only has to stay over the
            // platform.
            bool above = taxi.getLandingGearUp() ? Math.Abs(targetX - position.X) < 2 && Math.Abs(speed.X) < 0.003f : Math.Abs(targetX - position.X) < 25;
            bool standing = above && Math.Abs(targetY - position.Y) < 4 && Math.Abs(speed.Y) < 0.01f;

            // The gear goes up to fly across and down once above the target.
            bool wantGearUp = !above && !standing;
            bool toggle = !gearButtonDown && taxi.getLandingGearUp() != wantGearUp && position.Y < targetY - 10;
            gearButtonDown = toggle;
            game.SetButton(GameDriver.B, toggle, pad);

            float desiredSpeedY;
            if (above)
            {
                desiredSpeedY = Math.Max(0.03f, SpeedTowards(targetY - position.Y, 0.08f));
            }
            else
            {
                desiredSpeedY = SpeedTowards(cruiseY - position.Y, 0.15f);
            }
            bool thrust = !standing && speed.Y > desiredSpeedY;
            float stick = 0;
            if (taxi.getLandingGearUp() && Math.Abs(position.Y - cruiseY) < 30)
            {
                stick = Math.Clamp(0.05f * (targetX - position.X) - 35f * speed.X, -1f, 1f);
                // MonoGame cuts a quarter of the stick's travel as dead zone.
                stick = Math.Sign(stick) * (0.25f + 0.75f * Math.Abs(stick));
            }
            game.SetAxis(0, stick, pad);
            game.SetAxis(1, thrust ? -1f : 0f, pad);
            return standing;
        }
    }
}
