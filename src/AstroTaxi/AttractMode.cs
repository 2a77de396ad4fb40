/*
 * Flies the taxi sprite around the screen. Speed is held in pixels per millisecond. On each update
 * it is clamped, tested against the screen edges and then added to the position, scaled by the
 * elapsed milliseconds. initialize must run before update or Draw, since it loads every texture,
 * creates the sound player and sets the start point and speed limits the other methods read.
 * update also turns the sound flags into play and stop calls, and Draw renders the body sprite
 * plus any rocket overlays in a sprite batch of its own.
 */
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AstroTaxi
{
    class AttractMode
    {
        Texture2D texture;
        Texture2D texture_landingGearUp;
        Texture2D wrecked_texture;
        Texture2D wrecked_texture_landingGearUp;
        Texture2D texture_inverted;
        Texture2D texture_landingGearUp_inverted;
        Texture2D wrecked_texture_inverted;
        Texture2D wrecked_texture_landingGearUp_inverted;
        Texture2D rocked_back;
        Texture2D rocked_back_inverted;
        Texture2D rocked_bottom;
        Texture2D rocked_bottom_inverted;

        /// <summary>
        /// Top-left corner where every sprite is drawn, in screen pixels; update advances it by
        /// speed times elapsed milliseconds.
        /// </summary>
        Vector2 position = Vector2.Zero;
        /// <summary>
        /// Only setStartPosition writes this; it also moves position there at once.
        /// </summary>
        Vector2 startingPosition = Vector2.Zero;                // Vector with start-position

        /// <summary>
        /// Pixels per millisecond on each axis, with positive Y pointing down the screen; changed
        /// only by setSpeed and by the bounces in checkBorders.
        /// </summary>
        Vector2 speed = Vector2.Zero;

        float gravity;
        float speedChange = 0.0003f;        // pro Millisekunde
        float speedChangeUp = 0.0005f;      // pro Millisekunde

        /// <summary>
        /// The four limits bound speed per axis before each move, so at 0.5 and a 16 ms frame the
        /// taxi covers at most 8 pixels per axis per update.
        /// </summary>
        float maximumSpeedX;        // ”with wind” ⇒ in flight-direction
        float minimumSpeedX;        // ”against wind” ⇒ in flight-direction
        float maximumSpeedY;        // going down
        float minimumSpeedY;        // going up

        Game myGame;
        bool landingGearUp;
        bool flightDirectionLeft;
        bool rocketBottom;
        bool rocketBack;
        bool debugMode;

        SoundFx soundFX;
        bool playEngineSound;
        /// <summary>
        /// Each play flag pairs with an alreadyPlayed flag, so a sound starts on the update where
        /// its flag turns true and is not restarted while the flag stays true.
        /// </summary>
        bool playLandingSound;
        bool alreadyPlayedLandingSound;
        bool playCrashSound;
        bool alreadyPlayedCrashSound;

        /// <summary>
        /// Must be called once before update or Draw: it loads all twelve sprites through the
        /// game's content manager, which the draw and border code dereference.
        /// </summary>
        public void initialize(Game g)
        {
            myGame = g;
            
            debugMode = false;
            // Starts with the gear up, so Draw picks the gear-up sprite until switchLandingGear
            // toggles it.
            landingGearUp = true;

            // The sound player exists before update issues its first play or stop call.
            soundFX = new SoundFx();
            soundFX.Initialize(myGame);
            

            flightDirectionLeft = true;                 // taxi flies towards left


            // Load the textures from the content manager.
            texture = myGame.Content.Load<Texture2D>("Graphics/taxi");
            texture_landingGearUp = myGame.Content.Load<Texture2D>("Graphics/taxi_landing_gear_up");
            wrecked_texture = myGame.Content.Load<Texture2D>("Graphics/wrecked_taxi");
            wrecked_texture_landingGearUp = myGame.Content.Load<Texture2D>("Graphics/wrecked_taxi_landing_gear_up");

            texture_inverted = myGame.Content.Load<Texture2D>("Graphics/taxi_inverted");
            texture_landingGearUp_inverted = myGame.Content.Load<Texture2D>("Graphics/taxi_landing_gear_up_inverted");
            wrecked_texture_inverted = myGame.Content.Load<Texture2D>("Graphics/wrecked_taxi_inverted");
            wrecked_texture_landingGearUp_inverted = myGame.Content.Load<Texture2D>("Graphics/wrecked_taxi_landing_gear_up_inv");

            rocked_back = myGame.Content.Load<Texture2D>("Graphics/rocket_back");
            rocked_back_inverted = myGame.Content.Load<Texture2D>("Graphics/rocket_back_inverted");

            rocked_bottom = myGame.Content.Load<Texture2D>("Graphics/rocket_bottom");
            rocked_bottom_inverted = myGame.Content.Load<Texture2D>("Graphics/rocket_bottom_inverted");

            rocketBottom = false;
            rocketBack = false;



            // Start point (350, 150) lies inside the border box that checkBorders keeps the taxi
            // in.
            position.X = 350;
            position.Y = 150;


            gravity = 0.2f;                 // force going towards gravity

            maximumSpeedX = 0.5f;
            maximumSpeedY = 0.5f;

            minimumSpeedX = -0.5f;
            minimumSpeedY = -0.5f;

        }

        public void setGravity(float g)
        {
            gravity = g;
        }
        public float getGravity()
        {
            return gravity;
        }
        public void setDebugMode(bool d)
        {
            debugMode = d;
        }
        public Vector2 getPosition()
        {
            return position;
        }
        public void setPosition(Vector2 pos)
        {
            position = pos;
        }
        /// <summary>
        /// Also moves the taxi there immediately; speed is left unchanged.
        /// </summary>
        public void setStartPosition(Vector2 pos)
        {
            startingPosition = pos;
            position = startingPosition;                // anfänglich am neuen Startplatz positionieren
        }
        public Vector2 getSpeed()
        {
            return speed;
        }
        /// <summary>
        /// No limit is applied here; update clamps on its next call, so setSpeed(2, 0) ends up
        /// moving at 0.5.
        /// </summary>
        public void setSpeed(float x, float y)
        {
            speed.X = x;
            speed.Y = y;
        }
        /// <summary>
        /// Only flips which body sprite Draw uses.
        /// </summary>
        void switchLandingGear(GameTime gameTime)
        {
            landingGearUp = !landingGearUp;
        }

        /// <summary>
        /// Order matters: clear per-frame flags, clamp speed, let checkBorders bounce against the
        /// predicted next position, move, then settle sounds and tick the sound player.
        /// </summary>
        public void update(GameTime gameTime)
        {

            // Milliseconds since the last update, about 16.7 at 60 frames per second; every speed
            // is multiplied by it.
            double gameTimeElapsed = gameTime.ElapsedGameTime.TotalMilliseconds;

            // Cleared each frame, so these flags are on for a frame only if something sets them
            // again before they are read.
            playEngineSound = false;
            rocketBottom = false;
            rocketBack = false;


            // Example: a speed of (0.8, -0.9) becomes (0.5, -0.5) before it is used.
            if (speed.X > maximumSpeedX)
                speed.X = maximumSpeedX;
            if (speed.X < minimumSpeedX)
                speed.X = minimumSpeedX;

            if (speed.Y > maximumSpeedY)
                speed.Y = maximumSpeedY;
            if (speed.Y < minimumSpeedY)
                speed.Y = minimumSpeedY;




            // check if rest position is allowed, if not then we bounce the taxi out of the border
            checkBorders(position.X + speed.X * (float)gameTimeElapsed, position.Y + speed.Y * (float)gameTimeElapsed);


            // move new position of btot according to the current speed
            position.X = position.X + speed.X * (float)gameTimeElapsed;
            // The move uses speed as checkBorders just left it, so a bounce acts in the same
            // frame. Example: x = 31, speed.X = -0.5, 16 ms predicts 23 < 30; speed.X becomes
            // 0.325 and x becomes 36.2.
            position.Y = position.Y + speed.Y * (float)gameTimeElapsed;



            // Sounds: Finish all sound

            if (playEngineSound)
            {
                // Sound: engine sound
                soundFX.playSound("Audio/flying"); // Sound: flying

            }
            else
            {
                // The engine loop is stopped on every update where the flag was not set again
                // after being cleared above.
                soundFX.stopSound("Audio/flying"); // Sound: flying

            }


            // Crash and explosion sounds start once, on the first update with playCrashSound true.
            if (!alreadyPlayedCrashSound)
            {
                if (playCrashSound)
                {
                    alreadyPlayedCrashSound = true;

                    // Sound: crash_sound
                    soundFX.playSound("Audio/crash2", 0.4f);
                    soundFX.playSound("Audio/explosion1", 0.35f);
                }
            }
            // When the flag is false, the sounds are cut and the once-guard re-arms, so the next
            // true flag plays them again.
            if (!playCrashSound)
            {
                soundFX.stopSound("Audio/crash2");
                soundFX.stopSound("Audio/explosion1");

                alreadyPlayedCrashSound = false;
            }

            // Same once-per-rising-flag pattern, driven by setPlayLandingSound.
            if (!alreadyPlayedLandingSound  )
            {
                if (playLandingSound)
                {
                    alreadyPlayedLandingSound = true;

                    // Sound: Landing-Sound
                    soundFX.playSound("Audio/landing", 0.35f);
                }
            }
            // Stops both landing sounds whenever the flag is off.
            if (!playLandingSound)
            { 
                alreadyPlayedLandingSound = false;

                // Sound: Landing-Sound
                soundFX.stopSound("Audio/landing");
                soundFX.stopSound("Audio/landing2");
            }


            // Ticked after all of this frame's play and stop calls.
            soundFX.Update();
        }

        /// <summary>
        /// Independent of the update flags; it keeps playing until stopOpeningSound is called.
        /// </summary>
        public void playOpeningSound()
        {
            // Opening-Sound einstellen
            soundFX.playSound("Audio/openingSound", 0.35f);  // 35% Lautstärke

        }
        public void stopOpeningSound()
        {
            soundFX.stopSound("Audio/openingSound");
        }

        public void setPlayLandingSound(bool play)
        {
            playLandingSound = play;
        }


        /// <summary>
        /// Tests a predicted position against a fixed box and bounces one axis at most per call, in
        /// the order left, right, top, bottom. It returns true when it bounced, though update
        /// ignores the result.
        /// </summary>
        private bool checkBorders(float x, float y)
        {
            float borderTop = 20;
            // Right and bottom limits subtract the gear-down sprite's size so the whole sprite
            // stays inside; an 80-pixel-wide sprite gives a right limit of 695.
            float borderBottom = 540 - (texture.Height);
            float borderLeft = 30;
            float borderRight = 775 - (texture.Width);

            // On a side hit, speed (0.5, 0.2) becomes (-0.325, 0.17): the hit axis reverses and
            // loses 35 percent, and the other keeps 85 percent.
            float borderSpeedBounceX = -0.65f;
            float borderSpeedBounceY = 0.85f;




            // links
            if (x < borderLeft)
            {
                // bounce + higher then before
                speed.X *= borderSpeedBounceX;
                // The vertical speed is damped on a side hit too.
                speed.Y *= borderSpeedBounceY;

                return true;
            }

            // rechts
            if (x > borderRight)
            {
                // bounce + higher then before
                speed.X *= borderSpeedBounceX;
                speed.Y *= borderSpeedBounceY;

                return true;
            }



            // oben
            if (y < borderTop)
            {
                // bounce + higher then before
                speed.Y *= borderSpeedBounceX;
                // Top and bottom use the same factors with the axes swapped: Y reverses at 0.65
                // and X keeps 0.85.
                speed.X *= borderSpeedBounceY;

                return true;
            }

            // unten
            if (y > borderBottom)
            {
                // bounce + higher then before
                speed.Y *= borderSpeedBounceX;
                speed.X *= borderSpeedBounceY;
                return true;
            }


            // False means the predicted position lies inside the box and speed is unchanged.
            return false;
        }

        public bool getLandingGearUp()
        {
            return landingGearUp;
        }

        /// <summary>
        /// The body sprite is chosen by gear state and flight direction; the rocket overlays
        /// follow, drawn on top at the same position.
        /// </summary>
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {

          

            // Opens and closes its own batch, so it must not be called while another Begin on the
            // same SpriteBatch is still open.
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
            {

                if (landingGearUp)
                {
                    if (flightDirectionLeft)
                        spriteBatch.Draw(texture_landingGearUp, position, Color.AliceBlue);
                    else
                        spriteBatch.Draw(texture_landingGearUp_inverted, position, Color.AliceBlue);
                }
                else
                {
                    if (flightDirectionLeft)
                        spriteBatch.Draw(texture, position, Color.AliceBlue);
                    else
                        spriteBatch.Draw(texture_inverted, position, Color.AliceBlue);
                }

                // The overlays are drawn after the body so they appear above it.
                if (rocketBack)
                {
                    if (flightDirectionLeft)
                        spriteBatch.Draw(rocked_back, position, Color.AliceBlue);
                    else
                        spriteBatch.Draw(rocked_back_inverted, position, Color.AliceBlue);
                }

                if (rocketBottom)
                {
                    if (flightDirectionLeft)
                        spriteBatch.Draw(rocked_bottom, position, Color.AliceBlue);
                    else
                        spriteBatch.Draw(rocked_bottom_inverted, position, Color.AliceBlue);
                }



            }
            spriteBatch.End();


            soundFX.Draw(spriteBatch);
        }

    }
}
