/*
 * Simulates and draws one player's taxi in a side-view gravity game, reading the gamepad each
 * frame. initialize loads every sprite and copies the pixels of the intact sprites into arrays,
 * and setSettings must supply a settings object before any update can raise pad vibration. Each
 * update applies gravity and thrust to a speed in pixels per millisecond, clamps it, bounces off
 * the screen edges and moves the taxi. Platform contact is reported through collisionOccurred,
 * which decides whether the taxi wrecks; a wreck costs a life, and recallWreck or reset put the
 * taxi back at its start. Draw renders the sprite for the current wreck state, gear and direction,
 * plus exhaust frames, lives and money. Sounds are requested through flags that update turns into
 * single plays.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using GalteNix;
using Microsoft.Xna.Framework.Storage;

namespace AstroTaxi
{
    /// <summary>
    /// Lives, career money and the level's gear default stay between levels; reset clears the
    /// per-shift values and, when asked, the career values, while recallWreck only brings a wrecked
    /// taxi back.
    /// </summary>
    public class Taxi
    {
        #region Variables

        private ALTANIA_XNA_TTF textWriter = null;


        /// <summary>
        /// Standard has the value 0 and is passed as the font number to every text call in Draw.
        /// </summary>
        private enum taxiFontNumbers
        {
            Standard
        }

        
        /// <summary>
        /// Every gamepad read and the vibration output in update use this pad; setControllingPlayer
        /// changes it.
        /// </summary>
        private PlayerIndex controllingPlayer = PlayerIndex.One;

        private Settings settings;
        private Vector2 position = Vector2.Zero;
        private Vector2 startingPosition = Vector2.Zero;
        /// <summary>
        /// Start point of the row of life icons; Draw resets lifesPosition.X to this value before
        /// it draws each single-player row.
        /// </summary>
        private static int lifesStandardPositionX = 75;
        private static int lifesStandardPositionY = 512;
        private Vector2 lifesPosition = Vector2.Zero;
        Texture2D texture;
        Texture2D texture_landingGearUp, wrecked_texture, wrecked_texture_landingGearUp,
            texture_inverted, texture_landingGearUp_inverted, wrecked_texture_inverted, wrecked_texture_landingGearUp_inverted;
        /// <summary>
        /// Frame indexes for the exhaust animations. Draw advances each by one per call while its
        /// rocket flag is set and wraps it at the list size, so the four frames cycle.
        /// </summary>
        private int rocketBackNr = 0, rocketBottomNr=0;
        List<Texture2D> rocked_back = null, rocked_back_inverted= null, rocked_bottom=null, rocked_bottom_inverted=null;
        /// <summary>
        /// Length of the current frame in milliseconds, overwritten by each update; every speed and
        /// position change is scaled by it.
        /// </summary>
        private double elapsedTime = 0.0;
        /// <summary>
        /// Downward acceleration factor: update adds gravity × 0.001 × frame ms to speed.Y, so 0.2
        /// over a 16.67 ms frame adds about 0.0033 px/ms.
        /// </summary>
        private float gravity;
        /// <summary>
        /// Speed bounds in pixels per millisecond, applied to both axes after input. At 0.5 and a
        /// 16.67 ms frame the taxi moves at most about 8.3 pixels per frame on each axis.
        /// </summary>
        private float maximumSpeedX;
        private float minimumSpeedX;
        private float maximumSpeedY;
        private float minimumSpeedY;
        /// <summary>
        /// Per-millisecond acceleration for sideways and downward input, then for upward thrust. At
        /// the normal 0.0005, one 16.67 ms frame of thrust takes about 0.0083 off speed.Y.
        /// </summary>
        private float speedChange = 0.0003f;
        private float speedChangeUp = 0.0005f;
        private short damage = 100;
        /// <summary>
        /// Velocity in pixels per millisecond. Positive Y points down, so gravity adds to Y and
        /// thrust subtracts from it.
        /// </summary>
        private Vector2 speed = Vector2.Zero;
        /// <summary>
        /// Its size is the plain sprite's size from initialize. X and Y are copied from position at
        /// the start of each update, before the move, and also by setStartPosition, recallWreck and
        /// reset.
        /// </summary>
        Rectangle collisionRectangle;
        private Game myGame;
        Texture2D landingSpeedRed, landingSpeedYellow, landingSpeedGreen;
        Texture2D landingSpeedRedMulti, landingSpeedYellowMulti, landingSpeedGreenMulti;
        private Vector2 landingSpeedPos = Vector2.Zero;
        private Vector2 landingSpeedPosMultiLeft = Vector2.Zero;
        private Vector2 landingSpeedPosMultiRight = Vector2.Zero;
        /// <summary>
        /// Pixel colours of the four intact sprites, read once in initialize. getTextureData hands
        /// out the one that matches the gear and direction being drawn.
        /// </summary>
        Color[] textureData;
        Color[] textureData_inverted;
        Color[] textureData_landingGearUp, textureData_landingGearUpInverted;
        /// <summary>
        /// Set only by collisionOccurred and cleared by recallWreck and reset. While
        /// standingOnBottom holds and the taxi is intact, gravity is skipped and downward speed is
        /// cut to zero.
        /// </summary>
        private bool actualCollision = false, standingOnBottom = false;
        /// <summary>
        /// Vertical speeds in px/ms for the warnings. Above 0.15 the HUD shows the yellow sign.
        /// Above 0.2 it shows the red sign, the sprite turns orange-red and a bottom contact wrecks
        /// the taxi.
        /// </summary>
        private static float wreckingSpeed = 0.2f;
        private static float criticalSpeed = 0.15f;
        private bool wreckedTaxi = false;
        private bool standardLandingGearUpThisLevel = true;
        /// <summary>
        /// Includes the taxi in play, so single-player Draw shows lifes − 1 icons. loseALife keeps
        /// it at 0 or more, and addLife stops at maximumLifes.
        /// </summary>
        public int lifes;
        private static int maximumLifes = 6;
        /// <summary>
        /// Sideways thrust works only with the gear up, yet any contact with the gear up wrecks the
        /// taxi. The gear cannot be toggled while landingGearLocked is set.
        /// </summary>
        private bool landingGearUp = false;
        private double lastLandingGearSwitchTime = 0.0;
        /// <summary>
        /// True selects the normal sprites and pixel data, false selects the inverted ones.
        /// </summary>
        private bool flightDirectionLeft;
        private bool rocketBottom = false, rocketBack = false;
        /// <summary>
        /// Both totals are kept as whole numbers that Draw shows multiplied by 0.001 with two
        /// decimals.
        /// </summary>
        private int moneyEarnedInLifetime = 0, moneyEarnedInThisShift = 0;
        /// <summary>
        /// −1 means no customer aboard. Draw shows the target prompt for any other value.
        /// </summary>
        private int customerInTaxi;
        private int goal;
        private bool pause = false, debugMode=false;
        /// <summary>
        /// Vibration strength in percent. A value of 65 or more passed to setGamePadVibration marks
        /// a hard landing; update sends the value to the pad and then lowers it each frame.
        /// </summary>
        private int gamepadVibration = 0;
        /// <summary>
        /// Limits the ground-impact rumble of a falling wreck to one per wreck; recallWreck and
        /// reset clear it.
        /// </summary>
        private bool wreckedToGround = false;
        /// <summary>
        /// Milliseconds after reset during which update leaves the stored pad states unchanged.
        /// Edge-detected presses such as the gear toggle are therefore compared only once it runs
        /// out, while movement reads the pad directly.
        /// </summary>
        private double newLevelDelay = 100.0;
        private SoundFx soundFX;
        /// <summary>
        /// Each sound has a request flag and an already-played flag. Update plays the sound once
        /// when the request appears; once the request is cleared, it stops the sound and rearms it.
        /// </summary>
        private bool playEngineSound=false, playLandingSound=false, alreadyPlayedLandingSound=false;
        private bool playCrashSound=false, alreadyPlayedCrashSound=false;
        private bool hardLanding = false;
        private bool playPassengerIn = false, alreadyPlayedPassengerIn = false;
        private bool playStartLevelSound = false, alreadyPlayedStartLevelSound = false;
        private bool playThankYouSound = false, alreadyPlayedThankYouSound = false;
        private bool showLandingGearHelp = false;
        private bool landingGearLocked = false;

        /// <summary>
        /// Used only for edge detection of the B and right-stick buttons; update refreshes both
        /// together.
        /// </summary>
        GamePadState previousState;
        GamePadState currentState;

        #endregion


        #region Methods... several


        /// <summary>
        /// Lowest limits and accelerations. At speedChangeUp 0.00032, thrust against the default
        /// gravity (0.2 × 0.001 = 0.0002 per ms) still gives a net climb of 0.00012 per ms.
        /// </summary>
        public void setDifficultyEasy()
        {
            maximumSpeedX = 0.25f;
            maximumSpeedY = 0.25f;
            minimumSpeedX = -0.25f;
            minimumSpeedY = -0.25f;
            speedChange = 0.0002f;
            speedChangeUp = 0.00032f;
        }


        /// <summary>
        /// Same speed limits that initialize sets and the same accelerations the fields start with;
        /// net climb under default gravity is 0.0005 − 0.0002 = 0.0003 per ms.
        /// </summary>
        public void setDifficultyNormal()
        {
            maximumSpeedX = 0.5f;
            maximumSpeedY = 0.5f;
            minimumSpeedX = -0.5f;
            minimumSpeedY = -0.5f;
            speedChange = 0.0003f;
            speedChangeUp = 0.0005f;
        }


        /// <summary>
        /// Raises the limits to ±0.6 px/ms, three times the 0.2 px/ms at which a landing wrecks the
        /// taxi.
        /// </summary>
        public void setDifficultyUltra()
        {
            maximumSpeedX = 0.6f;
            maximumSpeedY = 0.6f;
            minimumSpeedX = -0.6f;
            minimumSpeedY = -0.6f;
            speedChange = 0.00036f;
            speedChangeUp = 0.0006f;
        }




        /// <summary>
        /// Must run before any other call: it creates the text writer, picks the sound player and
        /// loads every texture the class draws. In multiplayer each taxi creates its own SoundFx
        /// instead of using sfx. It leaves the taxi paused, so start must follow.
        /// </summary>
        public void initialize(Game g, SoundFx sfx, bool multiplayer)
        {
            myGame = g;
            debugMode = false;
            textWriter = new ALTANIA_XNA_TTF();
            textWriter.Initialize(myGame, "Font1");

            textWriter.addFont("xboxControllerSpriteFont");     // 1

            // The per-level gear default starts true, so the taxi begins with its gear up unless
            // setStandardLandingGearUp was called first.
            landingGearUp = standardLandingGearUpThisLevel;
            if (multiplayer)
            {
                soundFX = new SoundFx();
                soundFX.Initialize(myGame);
            }
            else soundFX = sfx;

            flightDirectionLeft = true;
            // A paused taxi skips update entirely; start clears this.
            pause = true;

            moneyEarnedInLifetime = 0;
            moneyEarnedInThisShift = 0;
            // Load the taxi
            texture = myGame.Content.Load<Texture2D>("Graphics/Taxi/taxi");
            texture_landingGearUp = myGame.Content.Load<Texture2D>("Graphics/Taxi/taxi_landing_gear_up");
            wrecked_texture = myGame.Content.Load<Texture2D>("Graphics/Taxi/wrecked_taxi");
            wrecked_texture_landingGearUp = myGame.Content.Load<Texture2D>("Graphics/Taxi/wrecked_taxi_landing_gear_up");
            texture_inverted = myGame.Content.Load<Texture2D>("Graphics/Taxi/taxi_inverted");
            texture_landingGearUp_inverted = myGame.Content.Load<Texture2D>("Graphics/Taxi/taxi_landing_gear_up_inverted");
            wrecked_texture_inverted = myGame.Content.Load<Texture2D>("Graphics/Taxi/wrecked_taxi_inverted");
            wrecked_texture_landingGearUp_inverted = myGame.Content.Load<Texture2D>("Graphics/Taxi/wrecked_taxi_landing_gear_up_inv");
            // Four frames per list. Draw uses one counter per left/right pair and wraps it against
            // the list it is about to index.
            rocked_back = new List<Texture2D>();
            rocked_back.Add(myGame.Content.Load<Texture2D>("Graphics/rocket_back"));
            rocked_back.Add(myGame.Content.Load<Texture2D>("Graphics/rocket_back2"));
            rocked_back.Add(myGame.Content.Load<Texture2D>("Graphics/rocket_back3"));
            rocked_back.Add(myGame.Content.Load<Texture2D>("Graphics/rocket_back4"));
            rocked_back_inverted = new List<Texture2D>();
            rocked_back_inverted.Add(myGame.Content.Load<Texture2D>("Graphics/rocket_back_inverted"));
            rocked_back_inverted.Add(myGame.Content.Load<Texture2D>("Graphics/rocket_back2_inv"));
            rocked_back_inverted.Add(myGame.Content.Load<Texture2D>("Graphics/rocket_back3_inv"));
            rocked_back_inverted.Add(myGame.Content.Load<Texture2D>("Graphics/rocket_back4_inv"));

            rocked_bottom = new List<Texture2D>();
            rocked_bottom.Add(myGame.Content.Load<Texture2D>("Graphics/rocket_bottom"));
            rocked_bottom.Add(myGame.Content.Load<Texture2D>("Graphics/rocket_bottom2"));
            rocked_bottom.Add(myGame.Content.Load<Texture2D>("Graphics/rocket_bottom3"));
            rocked_bottom.Add(myGame.Content.Load<Texture2D>("Graphics/rocket_bottom4"));
            rocked_bottom_inverted = new List<Texture2D>();
            rocked_bottom_inverted.Add(myGame.Content.Load<Texture2D>("Graphics/rocket_bottom_inverted"));
            rocked_bottom_inverted.Add(myGame.Content.Load<Texture2D>("Graphics/rocket_bottom2_inv"));
            rocked_bottom_inverted.Add(myGame.Content.Load<Texture2D>("Graphics/rocket_bottom3_inv"));
            rocked_bottom_inverted.Add(myGame.Content.Load<Texture2D>("Graphics/rocket_bottom4_inv"));
            rocketBottom = false; rocketBack = false;

            // Set the player's start position
            elapsedTime = 0.0;
            // Fallback position until setStartPosition supplies the level start. startingPosition
            // stays at zero until then, and recallWreck and reset would use that value.
            position.X = 350f;
            position.Y = 150.0f;
            lifesPosition.X = lifesStandardPositionX;
            lifesPosition.Y = lifesStandardPositionY;
            
            // Initialize movement
            gravity = 0.2f;
            // Overwrites any limits set by a difficulty setter called earlier, while leaving the
            // accelerations alone, so difficulty has to be set after initialize.
            maximumSpeedX = 0.5f;
            maximumSpeedY = 0.5f;
            minimumSpeedX = -0.5f;
            minimumSpeedY = -0.5f;

            // Initialize collision rectangle
            collisionRectangle = new Rectangle((int)position.X, (int)position.Y,
                                               texture.Width, texture.Height);

            // GetData copies the sprites' pixels into memory once. changeTaxiColor later replaces
            // the textures but not these arrays.
            textureData = new Color[texture.Width * texture.Height];
            texture.GetData<Color>(textureData);
            textureData_inverted = new Color[texture_inverted.Width * texture_inverted.Height];
            texture_inverted.GetData<Color>(textureData_inverted);

            textureData_landingGearUp = new Color[texture_landingGearUp.Width * texture_landingGearUp.Height];
            texture_landingGearUp.GetData<Color>(textureData_landingGearUp);

            textureData_landingGearUpInverted = new Color[texture_landingGearUp_inverted.Width * texture_landingGearUp_inverted.Height];
            texture_landingGearUp_inverted.GetData<Color>(textureData_landingGearUpInverted);

            actualCollision = false;
            standingOnBottom = false;

            // wreckedTaxi starts false, so this call returns at once and costs no life.
            setWrecked(false);
            // Same value as maximumLifes.
            lifes = 6;
            lastLandingGearSwitchTime = 0.0;
            // −1 for both means no customer and no target platform.
            customerInTaxi = -1;
            goal = -1;

            landingSpeedRed = myGame.Content.Load<Texture2D>("graphics/landingRed");
            landingSpeedYellow = myGame.Content.Load<Texture2D>("graphics/landingYellow");
            landingSpeedGreen = myGame.Content.Load<Texture2D>("graphics/landingGreen");
            // The multiplayer pair gives one sign position per HUD side, picked by the leftRight
            // argument of DrawHudInformationMultiplayer.
            landingSpeedPos.X = 310.0f;
            landingSpeedPos.Y = 509;

            landingSpeedRedMulti = myGame.Content.Load<Texture2D>("graphics/landingRedMulti");
            landingSpeedYellowMulti = myGame.Content.Load<Texture2D>("graphics/landingYellowMulti");
            landingSpeedGreenMulti = myGame.Content.Load<Texture2D>("graphics/landingGreenMulti");
            landingSpeedPosMultiLeft.X = 173.0f;
            landingSpeedPosMultiLeft.Y = 509;
            landingSpeedPosMultiRight.X = 545.0f;
            landingSpeedPosMultiRight.Y = 509;
        }


        /// <summary>
        /// 0 reloads the default sprites and 1 loads the red ones; any other number changes
        /// nothing. Only the drawn textures change: the pixel arrays, the exhaust frames and the
        /// size of collisionRectangle stay as initialize set them.
        /// </summary>
        public void changeTaxiColor(int nr)
        {
            switch (nr)
            {
                default: break;
                case 0:
                    texture = myGame.Content.Load<Texture2D>("Graphics/Taxi/taxi");
                    texture_landingGearUp = myGame.Content.Load<Texture2D>("Graphics/Taxi/taxi_landing_gear_up");
                    wrecked_texture = myGame.Content.Load<Texture2D>("Graphics/Taxi/wrecked_taxi");
                    wrecked_texture_landingGearUp = myGame.Content.Load<Texture2D>("Graphics/Taxi/wrecked_taxi_landing_gear_up");
                    texture_inverted = myGame.Content.Load<Texture2D>("Graphics/Taxi/taxi_inverted");
                    texture_landingGearUp_inverted = myGame.Content.Load<Texture2D>("Graphics/Taxi/taxi_landing_gear_up_inverted");
                    wrecked_texture_inverted = myGame.Content.Load<Texture2D>("Graphics/Taxi/wrecked_taxi_inverted");
                    wrecked_texture_landingGearUp_inverted = myGame.Content.Load<Texture2D>("Graphics/Taxi/wrecked_taxi_landing_gear_up_inv");
                    break;
                case 1:
                    texture = myGame.Content.Load<Texture2D>("Graphics/Taxi/taxi_red");
                    texture_landingGearUp = myGame.Content.Load<Texture2D>("Graphics/Taxi/taxi_red_landing_gear_up");
                    wrecked_texture = myGame.Content.Load<Texture2D>("Graphics/Taxi/wrecked_taxi_red");
                    wrecked_texture_landingGearUp = myGame.Content.Load<Texture2D>("Graphics/Taxi/wrecked_taxi_red_landing_gear_up");
                    texture_inverted = myGame.Content.Load<Texture2D>("Graphics/Taxi/taxi_red_inverted");
                    texture_landingGearUp_inverted = myGame.Content.Load<Texture2D>("Graphics/Taxi/taxi_red_landing_gear_up_inv");
                    wrecked_texture_inverted = myGame.Content.Load<Texture2D>("Graphics/Taxi/wrecked_taxi_red_inverted");
                    wrecked_texture_landingGearUp_inverted = myGame.Content.Load<Texture2D>("Graphics/Taxi/wrecked_taxi_red_landing_gear_up_inv");
                    break;
            }
        }

        public void setSettings(Settings s)
        {
            settings = s;
        }

        public void setGravity(float g)
        {
            gravity = g;
        }


        public float getGravity()
        {
            return gravity;
        }

        /// <summary>
        /// Sets both the per-level default, which recallWreck and reset restore, and the current
        /// gear state.
        /// </summary>
        public void setStandardLandingGearUp(bool lg)
        {
            standardLandingGearUpThisLevel = lg;
            landingGearUp = lg;
        }

        public void setDebugMode(bool d)
        {
            debugMode = d;
        }


        /// <summary>
        /// maximumLifes is 6: with 5 lifes this goes to 6 and returns true, and with 6 it returns
        /// false and changes nothing.
        /// </summary>
        public bool addLife() // if true life added; false --> already 6 lifes
        {
            if (lifes < maximumLifes)
            {
                lifes++;
                return true;
            }
            else
                return false;
        }


        /// <summary>
        /// Returned as float but kept as an int, which Draw shows multiplied by 0.001.
        /// </summary>
        public float getMoneyComplete()
        {
            return moneyEarnedInLifetime;
        }


        public float getMoneyThisShift()
        {
            return moneyEarnedInThisShift;
        }


        public void setGoalPlatform(int nr)
        {
            goal = nr;
        }


        public int getGoalPlatform()
        {
            return goal;
        }


        /// <summary>
        /// Acts only on a change, so a taxi that is already wrecked cannot lose another life from
        /// repeated contacts. On wrecking, the rumble is 500 × |speed.Y|; for example 0.3 px/ms
        /// gives 150, which marks a hard landing. When update triggers the wreck, it overwrites
        /// this value right after.
        /// </summary>
        private void setWrecked(bool w)
        {
            if (wreckedTaxi == w) return;  // nothing changed

            wreckedTaxi = w;
            if (wreckedTaxi)
            {
                loseALife();
                setGamePadVibration( Convert.ToInt16(Math.Abs(speed.Y) * 500) );
                playCrashSound = true;
            }
        }

        /// <summary>
        /// Returns before changing anything when force feedback is off, so then the vibration,
        /// hardLanding and the hard-landing bounce all stay as they were. Throws if setSettings has
        /// not been called, since settings is read first.
        /// </summary>
        public void setGamePadVibration(int percent)
        {
            if (!settings.getForceFeedback()) return;
            gamepadVibration = percent;
            // At 65 percent or more the landing counts as hard: an intact taxi is pushed up by 0.2
            // px/ms and its slide is halved, so a call with 70 qualifies. The flag picks the
            // louder landing sound in update.
            if (gamepadVibration >= 65)
            {
                hardLanding = true;
                if (!isWrecked())
                {
                    speed.Y -= 0.2f;
                    speed.X *= 0.5f;  // if it's a hard lading ... slow down slide slipping
                }
            }
            else hardLanding = false;
        }


        public bool isWrecked()
        {
            return wreckedTaxi;
        }


        public void setCustomerInTaxi(int nr)
        {
            customerInTaxi = nr;
        }


        public int getCustomerInTaxi()
        {
            return customerInTaxi;
        }


        /// <summary>
        /// recallWreck does nothing unless the taxi is wrecked with lives left, so start also
        /// resumes an intact taxi after a pause.
        /// </summary>
        public void start()
        {
            pause = false;
            recallWreck();
        }


        public void addMoney(int amount)
        {
            moneyEarnedInLifetime += amount; 
            moneyEarnedInThisShift += amount;
        }


        /// <summary>
        /// Scales only the career total and truncates: 1999 × 0.5 gives 999. The shift total is
        /// left as it is.
        /// </summary>
        public void adjustMoneyToDifficulty(float multiplier)
        {
            moneyEarnedInLifetime = (int)(moneyEarnedInLifetime * multiplier);
         }


        public float getWreckingSpeed()
        {
            return wreckingSpeed;
        }


        #endregion


        #region getter and setter

        public Vector2 getPosition()
        {
            return position;
        }


        public void setPosition(Vector2 pos)
        {
            position = pos;
        }


        /// <summary>
        /// Also moves the taxi there; recallWreck and reset return to this point.
        /// </summary>
        public void setStartPosition(Vector2 pos)
        {
            startingPosition = pos;
            position = startingPosition;
            collisionRectangle.X = (int)position.X;
            collisionRectangle.Y = (int)position.Y;
        }


        public short getDamage()
        {
            return damage;
        }


        public Vector2 getSpeed()
        {
            return speed;
        }


        public void setSpeed(float x, float y)
        {
            speed.X = x;
            speed.Y = y;
        }

        #endregion

        #region some private methods

        /// <summary>
        /// The toggle is refused while the taxi stands on a platform, because collisionOccurred
        /// ties the lock to bottom contact.
        /// </summary>
        void switchLandingGear(GameTime gameTime)
        {
            if (!landingGearLocked)
                landingGearUp = !landingGearUp;
        }


        public Rectangle getCollisionRectangle()
        {
            return collisionRectangle;
        }


        /// <summary>
        /// Mirrors the sprite choice Draw makes for an intact taxi. Wrecked sprites have no pixel
        /// arrays, so a wreck still reports the intact shape.
        /// </summary>
        public Color[] getTextureData() 
        {
            if (landingGearUp)
            {
                if (flightDirectionLeft)
                    return textureData_landingGearUp;
                else
                    return textureData_landingGearUpInverted;
            }
            else
            {
                if (flightDirectionLeft)
                    return textureData;
                else
                    return textureData_inverted;
            }
        }

        #endregion


        /// <summary>
        /// Order within a frame: vibration output and decay, gravity, input, speed clamp, border
        /// bounce, contact and wreck corrections, the move, then sounds. The border test uses the
        /// clamped speed and may reverse it before the move. State set by collisionOccurred between
        /// updates decides the next frame's gravity and landing stop.
        /// </summary>
        public void update(GameTime gameTime)
        {
            if (pause) return;
            // At 16.67 ms per frame, the 100 ms delay freezes the stored pad states for about six
            // frames.
            if (newLevelDelay > 0)
            {
                newLevelDelay -= gameTime.ElapsedGameTime.TotalMilliseconds;
            }
            else
            {
                previousState = currentState;
                currentState = GamePad.GetState(controllingPlayer);
            }

            playEngineSound = false;
            showLandingGearHelp = false;
            // The vibration is applied before it decays, so a value set last frame is felt for at
            // least one frame. It is kept in percent; the pad takes 0 to 1.
            GamePad.SetVibration(controllingPlayer, gamepadVibration * 0.01f, gamepadVibration * 0.01f);

            // Decays by 5 per frame for an intact taxi and by 2 for a wreck, so 35 fades in 7
            // frames and a wreck's rumble lasts longer.
            if (gamepadVibration > 0)
            {
                if (isWrecked()) gamepadVibration -= 2; else gamepadVibration -= 5;
            }
            // Any downward speed above the 0.2 wreck speed keeps a 35 percent rumble going and,
            // being under 65, clears hardLanding each frame.
            if (speed.Y > wreckingSpeed) setGamePadVibration(35);
            elapsedTime = gameTime.ElapsedGameTime.TotalMilliseconds;
            collisionRectangle.X = (int)position.X;
            collisionRectangle.Y = (int)position.Y;
            rocketBottom = false;  rocketBack = false;

            // Gravity is skipped only for an intact taxi resting on a platform; a wreck keeps
            // falling even while standing.
            if ((!standingOnBottom)||(wreckedTaxi)) speed.Y += gravity * 0.001f * (float)elapsedTime;  // gravity
            
            #region move taxi:  up
            // Thrust reads the pad directly rather than currentState, so it works during the
            // level-start delay too. A wreck keeps the engine sound but gets no lift. Thrust
            // cancels the landing sound request and clears the gear lock until collisionOccurred
            // sets it again.
            if ((GamePad.GetState(controllingPlayer).Buttons.X == ButtonState.Pressed) ||
                (GamePad.GetState(controllingPlayer).Triggers.Right > 0) ||
                (GamePad.GetState(controllingPlayer).DPad.Up == ButtonState.Pressed) ||
                (GamePad.GetState(controllingPlayer).ThumbSticks.Left.Y > 0.1f) ||
                (GamePad.GetState(controllingPlayer).ThumbSticks.Right.Y > 0.1f))
            {
                playLandingSound = false;
                playEngineSound = true;
                if (!wreckedTaxi)
                {
                    rocketBottom = true;
                    speed.Y -= speedChangeUp * (float)elapsedTime;
                    landingGearLocked = false;
                }
            }
            #endregion
            
            #region move taxi: left
            // Sideways input steers only with the gear up; with the gear down it just raises the
            // help flag. Direction flips even on a platform, but speed changes only in the air or
            // for a wreck. A stick at −0.5 subtracts 0.5 × 0.0003 × 16.67 ≈ 0.0025 px/ms, and the
            // D-pad acts as full deflection.
            if ( ( ((GamePad.GetState(controllingPlayer).ThumbSticks.Left.X < -0.1f)) ||
                (GamePad.GetState(controllingPlayer).ThumbSticks.Right.X < -0.1f) ||
                (GamePad.GetState(controllingPlayer).DPad.Left == ButtonState.Pressed))
                )
            {
                if (landingGearUp) playEngineSound = true;  else showLandingGearHelp = true;

                if (landingGearUp)
                {
                    flightDirectionLeft = true;

                    if ((!standingOnBottom) || (wreckedTaxi))
                    {
                        rocketBack = true;
                        if (GamePad.GetState(controllingPlayer).ThumbSticks.Left.X < -0.1f)
                            speed.X -= GamePad.GetState(controllingPlayer).ThumbSticks.Left.X * speedChange * -1.0f * (float)elapsedTime;
                        else if (GamePad.GetState(controllingPlayer).ThumbSticks.Right.X < -0.1f)
                            speed.X -= GamePad.GetState(controllingPlayer).ThumbSticks.Right.X * speedChange * -1.0f * (float)elapsedTime;
                        else
                            speed.X -= speedChange * (float)elapsedTime;
                    }
                }
            }
            #endregion

            #region move taxi: right
            // Mirror of the left case with positive deflection; the left stick takes priority over
            // the right one when both are pushed.
            if ( (GamePad.GetState(controllingPlayer).ThumbSticks.Left.X > 0.1f) ||
                (GamePad.GetState(controllingPlayer).ThumbSticks.Right.X > 0.1f) ||
                (GamePad.GetState(controllingPlayer).DPad.Right == ButtonState.Pressed))
            {
                if (landingGearUp) playEngineSound = true; else showLandingGearHelp = true;

                if (landingGearUp)
                {
                    flightDirectionLeft = false;

                    if ((!standingOnBottom) || (wreckedTaxi))
                    {
                        rocketBack = true;
                        if (GamePad.GetState(controllingPlayer).ThumbSticks.Left.X > 0.1f)
                            speed.X += GamePad.GetState(controllingPlayer).ThumbSticks.Left.X * speedChange * (float)elapsedTime;
                        else if (GamePad.GetState(controllingPlayer).ThumbSticks.Right.X > 0.1f)
                            speed.X += GamePad.GetState(controllingPlayer).ThumbSticks.Right.X * speedChange * (float)elapsedTime;
                        else
                            speed.X += speedChange * (float)elapsedTime;
                    }
                }
            }
            #endregion

            #region move taxi: down
            // Downward push is half the sideways strength and is ignored while standing, even for
            // a wreck. A full D-pad press adds 0.5 × 0.0003 × 16.67 ≈ 0.0025 px/ms per frame.
            if ( (GamePad.GetState(controllingPlayer).ThumbSticks.Left.Y < -0.1f) ||
                (GamePad.GetState(controllingPlayer).ThumbSticks.Right.Y < -0.1f) ||
                (GamePad.GetState(controllingPlayer).DPad.Down == ButtonState.Pressed))
            {
                if (!standingOnBottom)
                {
                    if (GamePad.GetState(controllingPlayer).ThumbSticks.Left.Y < -0.1f)
                        speed.Y += 0.5f * (GamePad.GetState(controllingPlayer).ThumbSticks.Left.Y * speedChange * -1.0f) * (float)elapsedTime;
                    else if (GamePad.GetState(controllingPlayer).ThumbSticks.Right.Y < -0.1f)
                        speed.Y += 0.5f * (GamePad.GetState(controllingPlayer).ThumbSticks.Right.Y * speedChange * -1.0f) * (float)elapsedTime;
                    else
                        speed.Y += speedChange * 0.5f * (float)elapsedTime;
                }
            }
            #endregion

            // The gear toggles only on the frame when B or the right-stick click goes from
            // released to pressed, judged from the stored states.
            if ((currentState.Buttons.B == ButtonState.Pressed && previousState.Buttons.B == ButtonState.Released)
                || (currentState.Buttons.RightStick == ButtonState.Pressed && previousState.Buttons.RightStick == ButtonState.Released))
            {
                switchLandingGear(gameTime);
            }

            // Check Range
            if (speed.X > maximumSpeedX)  speed.X = maximumSpeedX;
            if (speed.X < minimumSpeedX)  speed.X = minimumSpeedX;
            if (speed.Y > maximumSpeedY)  speed.Y = maximumSpeedY;
            if (speed.Y < minimumSpeedY)  speed.Y = minimumSpeedY;

            // Check borders:
            bool borderCollision;
            // Tests where the taxi would be after this frame's move. On a hit, checkBorders has
            // already reversed and damped the speed, so the move below uses the bounced speed.
            borderCollision = checkBorders(position.X + speed.X * (float)elapsedTime, position.Y + speed.Y * (float)elapsedTime);
            // An intact taxi touching any border wrecks. The rumble from setWrecked is replaced by
            // 400 × the bounced |speed.Y|: falling at 0.3 into the bottom leaves 0.195 and gives
            // 78 percent.
            if ( (borderCollision == true) && (wreckedTaxi == false) )
            {
                setWrecked(true);
                setGamePadVibration( Convert.ToInt16(Math.Abs(speed.Y) * 400) );
            }

            // A wreck that hits a border with y above 525 gets one stronger rumble of 500 ×
            // |speed.Y|, and wreckedToGround stops it from repeating.
            if (!wreckedToGround)
                if ((borderCollision == true) && (wreckedTaxi == true) && (position.Y > 525))
                {
                    setGamePadVibration( Convert.ToInt16(Math.Abs(speed.Y) * 500));
                    wreckedToGround = true;
                }

            // An intact taxi on a platform cannot sink: any downward speed is zeroed together with
            // the slide. Upward speed from thrust is kept, so it can lift off.
            if ((standingOnBottom) && (wreckedTaxi == false))
            {
                if (speed.Y > 0.0f)
                {
                    speed.Y = 0.0f;
                    speed.X = 0.0f;  // Stop slipping the platform slide
                }
            }

            // A wreck never rises, not even from the border bounce. One touching the border at y
            // 500 or more also stops sliding and goes quiet.
            if (wreckedTaxi)
            {
                if (speed.Y < 0.0f) speed.Y = 0.0f;
                if ((borderCollision) && (position.Y >= 500.0f))
                {
                    speed.X = 0.0f;
                    playEngineSound = false;
                }
            }

            
            // Move the player
            position.X += speed.X * (float)elapsedTime;
            position.Y += speed.Y * (float)elapsedTime;
            
            //Sounds
            if (playEngineSound) soundFX.playSound("Audio/flying"); else soundFX.stopSound("Audio/flying");

            // Crash sounds play once per wreck. The request stays set until recallWreck or reset
            // clears it, and at that point these sounds are stopped and rearmed.
            if ((!alreadyPlayedCrashSound) && (playCrashSound))
            {
                alreadyPlayedCrashSound = true;
                soundFX.playSound("Audio/crash2", 0.40f);
                soundFX.playSound("Audio/explosion1", 0.35f);
            }
            if (!playCrashSound) { soundFX.stopSound("Audio/crash2"); soundFX.stopSound("Audio/explosion1"); alreadyPlayedCrashSound = false; }

            // hardLanding, left by the last setGamePadVibration call, picks the louder landing
            // sound.
            if ((!alreadyPlayedLandingSound) && (playLandingSound))
            {
                alreadyPlayedLandingSound = true;
                if (hardLanding) soundFX.playSound("Audio/landing2", 0.5f);
                else soundFX.playSound("Audio/landing", 0.35f);
            }
            if (!playLandingSound) { alreadyPlayedLandingSound = false; soundFX.stopSound("Audio/landing"); soundFX.stopSound("Audio/landing2"); }

            // setPlayThankYouSound rearms this play on each call, so a new random clip can sound
            // while the request is still set; only recallWreck clears the request.
            if ((!alreadyPlayedThankYouSound) && (playThankYouSound))
            {
                alreadyPlayedThankYouSound = true;
                soundFX.playRandomThankYouSound(0.4f);
            }
            if (!playThankYouSound) {alreadyPlayedThankYouSound = false; soundFX.stopRandomThankYouSound(); }

            // setPlayPassengerInSound(true) rearms the sound, and false stops it at the next
            // update.
            if ((!alreadyPlayedPassengerIn) && (playPassengerIn))
            {
                alreadyPlayedPassengerIn = true;
                soundFX.playSound("Audio/passengerIn", 0.45f);
            }
            if (!playPassengerIn) {alreadyPlayedPassengerIn = false; soundFX.stopSound("Audio/passengerIn"); }
            // Unlike the other sounds, the start-level sound is stopped only after it has played
            // and its request has been cleared. recallWreck sets the request, so a recalled taxi
            // hears it once.
            if (!alreadyPlayedStartLevelSound)
            {
                if (playStartLevelSound)
                {
                    alreadyPlayedStartLevelSound = true;
                    soundFX.playSound("Audio/startLevel", 0.35f);
                }
            }
            else if (!playStartLevelSound) { alreadyPlayedStartLevelSound = false; soundFX.stopSound("Audio/startLevel"); }

            // SoundFx is updated once per taxi update, and not while the taxi is paused.
            soundFX.Update();
          
        }


        public void playOpeningSound()
        {
            soundFX.playSound("Audio/openingSound", 0.35f);
        }


        public void stopOpeningSound()
        {
            soundFX.stopSound("Audio/openingSound");
        }


        /// <summary>
        /// Rearms even when the request is already set, so each call can play a new clip.
        /// </summary>
        public void setPlayThankYouSound()
        {
            playThankYouSound = true;
            alreadyPlayedThankYouSound = false;
        }


        public void setPlayLandingSound(bool play)
        {
            playLandingSound = play;
        }


        public void setStartLevelSound(bool play)
        {
            playStartLevelSound = play;
            alreadyPlayedStartLevelSound = false;
        }


        public void setPlayPassengerInSound(bool play)
        {
            playPassengerIn = play;
            if (play)  alreadyPlayedPassengerIn = false;
        }


        /// <summary>
        /// Takes the current contact result and also sets the gear lock from bottom contact. An
        /// intact taxi wrecks on any contact with the gear up, on any contact that is not a bottom
        /// contact, or on a bottom contact while falling faster than 0.2 px/ms. With the gear down,
        /// touching down at 0.25 wrecks and at 0.15 lands.
        /// </summary>
        public void collisionOccurred(bool collided, bool bottomCollision)
        {
            actualCollision = collided;
            standingOnBottom = bottomCollision;
            landingGearLocked = standingOnBottom;

            
            if (actualCollision && landingGearUp && !wreckedTaxi)
            {
                setWrecked(true);
                playCrashSound = true;
            }
            else if (actualCollision && !standingOnBottom && !wreckedTaxi)
            {
                setWrecked(true);
                playCrashSound = true;
            }
            else if (actualCollision && standingOnBottom && !wreckedTaxi && 
                     speed.Y > wreckingSpeed)
            {
                setWrecked(true);
                playCrashSound = true;
            }
        }

        public void setControllingPlayer(PlayerIndex cp)
        {
            controllingPlayer = cp;
        }

        /// <summary>
        /// Returns true and changes speed when (x, y) leaves the box from x 71 to 718 − sprite
        /// width and from y 20 to 514 − sprite height; only the first side exceeded counts. Speed
        /// along the hit axis is reversed at 65 percent and the other axis is kept at 85 percent,
        /// so speed.X −0.4 at the left edge becomes 0.26.
        /// </summary>
        private bool checkBorders(float x, float y)  // true when check positive --> at the border
        {
            float leftBorder = 20, rightBorder = 71, topBorder = 718 - texture.Width, bottomBorder = 514 - texture.Height;
            float attenuation = -0.65f;  float bounceUp = 0.85f;  // x direction, and y direction

            if (x < rightBorder)
            {
                speed.X = speed.X * attenuation;
                speed.Y = speed.Y * bounceUp;
                return true;
            }
            if (x > topBorder)
            {
                speed.X = speed.X * attenuation;
                speed.Y = speed.Y * bounceUp;
                return true;
            }
            if (y < leftBorder)
            {
                speed.Y = speed.Y * attenuation;
                speed.X = speed.X * bounceUp;
                return true;
            }
            if (y > bottomBorder)
            {
                speed.Y = speed.Y * attenuation;
                speed.X = speed.X * bounceUp;
                return true;
            }
            return false;
        }


        /// <summary>
        /// Draws the yellow sign above 0.15 px/ms, then the red one on top of it above 0.2, at the
        /// left or right position chosen by leftRight. It opens and closes its own batch, so it
        /// must not be called inside another Begin/End pair.
        /// </summary>
        public void DrawHudInformationMultiplayer(SpriteBatch spriteBatch, bool leftRight)
        {
            spriteBatch.Begin( SpriteBlendMode.AlphaBlend );

            // Landing speed warning:
            if (speed.Y > criticalSpeed)
            {
                if (leftRight)
                    spriteBatch.Draw(landingSpeedYellowMulti, landingSpeedPosMultiLeft, Color.White);
                else
                    spriteBatch.Draw(landingSpeedYellowMulti, landingSpeedPosMultiRight, Color.White);
            }
            if (speed.Y > wreckingSpeed)
            {
                if (leftRight)
                    spriteBatch.Draw(landingSpeedRedMulti, landingSpeedPosMultiLeft, Color.White);
                else
                    spriteBatch.Draw(landingSpeedRedMulti, landingSpeedPosMultiRight, Color.White);
            }
            spriteBatch.End();
        }


        /// <summary>
        /// Single-player version of the same warning, drawn at one position.
        /// </summary>
        public void DrawHudInformation(SpriteBatch spriteBatch)
        {
            spriteBatch.Begin( SpriteBlendMode.AlphaBlend );

            // Landing speed warning:
            if (speed.Y > criticalSpeed)
              spriteBatch.Draw(landingSpeedYellow, landingSpeedPos, Color.White);
            if (speed.Y > wreckingSpeed)
              spriteBatch.Draw(landingSpeedRed, landingSpeedPos, Color.White);

            spriteBatch.End();
        }


        public bool getLandingGearUp()
        {
            return landingGearUp;
        }


        /// <summary>
        /// Returns the help flag from the last update, which is set when sideways input came while
        /// the gear was down.
        /// </summary>
        public bool showLandingGearHelpText(SpriteBatch spriteBatch, bool isPlayingWithKeyboard)
        {

            if (!showLandingGearHelp) return false;

            return true;
        }


        /// <summary>
        /// Opens its own sprite batch for the taxi, exhaust and life icons, and ends it before the
        /// text calls, which receive the same batch. Whether wrecked or intact, the taxi is tinted
        /// orange-red while falling faster than 0.2 px/ms.
        /// </summary>
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch, bool multiplayerHud, bool multiplayerLeftRight)
        {
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);

            if (wreckedTaxi)
            {
                if (landingGearUp)
                {
                    if (flightDirectionLeft)
                    {
                        if (speed.Y > wreckingSpeed)
                            spriteBatch.Draw(wrecked_texture_landingGearUp, position, Color.OrangeRed);
                        else spriteBatch.Draw(wrecked_texture_landingGearUp, position, Color.AliceBlue);
                    }
                    else
                    {
                        if (speed.Y > wreckingSpeed)
                            spriteBatch.Draw(wrecked_texture_landingGearUp_inverted, position, Color.OrangeRed);
                        else spriteBatch.Draw(wrecked_texture_landingGearUp_inverted, position, Color.AliceBlue);
                    }
                }
                else if (flightDirectionLeft)
                {
                    if (speed.Y > wreckingSpeed)
                        spriteBatch.Draw(wrecked_texture, position, Color.OrangeRed);
                    else spriteBatch.Draw(wrecked_texture, position, Color.AliceBlue);
                }
                else
                {
                    if (speed.Y > wreckingSpeed)
                        spriteBatch.Draw(wrecked_texture_inverted, position, Color.OrangeRed);
                    else spriteBatch.Draw(wrecked_texture_inverted, position, Color.AliceBlue);
                }

            }
            else if (landingGearUp)
            {
                if (flightDirectionLeft)
                {
                    if (speed.Y > wreckingSpeed)
                        spriteBatch.Draw(texture_landingGearUp, position, Color.OrangeRed);
                    else spriteBatch.Draw(texture_landingGearUp, position, Color.AliceBlue);
                }
                else
                {
                    if (speed.Y > wreckingSpeed)
                        spriteBatch.Draw(texture_landingGearUp_inverted, position, Color.OrangeRed);
                    else spriteBatch.Draw(texture_landingGearUp_inverted, position, Color.AliceBlue);
                }
            }
            else if (flightDirectionLeft)
            {
                if (speed.Y > wreckingSpeed)
                    spriteBatch.Draw(texture, position, Color.OrangeRed);
                else spriteBatch.Draw(texture, position, Color.AliceBlue);
            }
            else
            {
                if (speed.Y > wreckingSpeed)
                    spriteBatch.Draw(texture_inverted, position, Color.OrangeRed);
                else spriteBatch.Draw(texture_inverted, position, Color.AliceBlue);
            }


            // Exhaust frames are drawn over the taxi at the same position. The counter advances
            // per Draw call, not per update, so the animation follows the draw rate.
            if (rocketBack)
            {
                if (flightDirectionLeft)
                {
                    rocketBackNr++;
                    if (rocketBackNr >= rocked_back.Count) rocketBackNr = 0;
                    spriteBatch.Draw(rocked_back[rocketBackNr], position, Color.AliceBlue);
                }
                else
                {
                    rocketBackNr++;
                    if (rocketBackNr >= rocked_back_inverted.Count) rocketBackNr = 0;
                    spriteBatch.Draw(rocked_back_inverted[rocketBackNr], position, Color.AliceBlue);
                }
            }

            if (rocketBottom)
            {
                if (flightDirectionLeft)
                {
                    rocketBottomNr++;
                    if (rocketBottomNr >= rocked_bottom.Count) rocketBottomNr = 0;
                    spriteBatch.Draw(rocked_bottom[rocketBottomNr], position, Color.AliceBlue);
                }
                else
                {

                    rocketBottomNr++;
                    if (rocketBottomNr >= rocked_bottom_inverted.Count) rocketBottomNr = 0;
                    spriteBatch.Draw(rocked_bottom_inverted[rocketBottomNr], position, Color.AliceBlue);
                }
            }

            // Draw the remaining lifes:
            if (!multiplayerHud)
            {
                lifesPosition.X = lifesStandardPositionX;  // did not fit in a multi player game
                // With 6 lifes, five icons are drawn at x 75, 120, 165, 210 and 255; the taxi in
                // play is not counted.
                for (int i = 0; i < (lifes - 1); i++)
                {
                    spriteBatch.Draw(texture, lifesPosition, Color.AliceBlue); //label lifesText
                    lifesPosition.X += 45.0f; 
                }
            }
            else  // does not fit into multi player games; therefore ony one life icon:
            {
                // When multiplayerLeftRight is false the single icon moves to x 420. Otherwise it
                // stays at lifesPosition, which initialize sets to 75, and the count follows as
                // text.
                if (multiplayerLeftRight)
                {
                    spriteBatch.Draw(texture, lifesPosition, Color.AliceBlue); //label lifesText
                }
                else
                {
                    lifesPosition.X = 420;
                    spriteBatch.Draw(texture, lifesPosition, Color.AliceBlue); //label lifesText
                }
            }

            spriteBatch.End();

            if (multiplayerHud)
            {
                textWriter.setColor(Color.Black);
                if (multiplayerLeftRight)
                    textWriter.WriteText(130, 525, 1.0f, " x " + lifes, spriteBatch, (int)taxiFontNumbers.Standard);
                else
                    textWriter.WriteText(480, 525, 1.0f, " x " + lifes, spriteBatch, (int)taxiFontNumbers.Standard);
            }


            // goal counts from 0, so goal 2 is shown as platform 3.
            if (customerInTaxi != -1)
            {
                textWriter.setColor(Color.White);
                textWriter.WriteText((int)position.X, (int)position.Y - 30, 1.1f, "Platform (", goal + 1, ") Please", spriteBatch, (int)taxiFontNumbers.Standard);
            }


            if (debugMode)
            {
                textWriter.WriteText((int)position.X, (int)position.Y - 50, "Customer (", customerInTaxi, ")", spriteBatch, (int)taxiFontNumbers.Standard);
            }


            textWriter.setColor(Color.Black);
            
            // 12340 shows as 12.34 with the $ sign after it in single player, and after "$ " in
            // multiplayer.
            if (!multiplayerHud)
            {
                string tempString = string.Format("{0:0.00$}", moneyEarnedInLifetime * 0.001f);
                textWriter.plainDraw(535, 510, 1.2f, "Career: " + tempString, spriteBatch, (int)taxiFontNumbers.Standard);
            }
            else
            {
                string tempString = string.Format("{0:0.00}", moneyEarnedInLifetime * 0.001f);
                if (multiplayerLeftRight)
                    textWriter.plainDraw(295, 512, 1.0f, "$ " + tempString, spriteBatch, (int)taxiFontNumbers.Standard);
                else
                    textWriter.plainDraw(665, 512, 1.0f, "$ " + tempString, spriteBatch, (int)taxiFontNumbers.Standard);
            }

            textWriter.setColor(Color.LightGreen);
            
            soundFX.Draw(spriteBatch);

            if (debugMode)
            {
                textWriter.WriteText(325, 150, "Taxi-Gravity = ", gravity, spriteBatch, (int)taxiFontNumbers.Standard);
            }
        }
        

        /// <summary>
        /// Clamps at zero, so further wrecks after the last life leave lifes at 0.
        /// </summary>
        private void loseALife()
        {
            lifes--;
            if (lifes <= 0) lifes = 0;
        }


        #region gametools

        public bool getWreckedTaxi()
        {
            return wreckedTaxi;
        }


        /// <summary>
        /// Pausing also stops the engine loop, since update, which would otherwise stop it, no
        /// longer runs.
        /// </summary>
        public void setGameOver()
        {
            lifes = 0;
            setPause(true);
        }


        public void setPause(bool input)
        {
            pause = input;
            soundFX.stopSound("Audio/flying");
        }


        public int getLifes()
        {
            return lifes;
        }


        /// <summary>
        /// Refused when the taxi is intact or when the wreck used the last life: crashing with 1
        /// life leaves 0, so this returns false. On success the taxi is back at the start with zero
        /// speed, no customer, the level's gear default and the start-level sound requested. Lives
        /// and money are not touched.
        /// </summary>
        public bool recallWreck()
        {
            if (!isWrecked() || lifes <= 0) return false;

            setWrecked(false);
            position = startingPosition;
            speed = Vector2.Zero;
            collisionRectangle.X = (int)position.X;
            collisionRectangle.Y = (int)position.Y;
            actualCollision = false;
            standingOnBottom = false;
            flightDirectionLeft = true;
            customerInTaxi = -1;
            goal = -1;
            wreckedToGround = false;
            gamepadVibration = 0;
            landingGearUp = standardLandingGearUpThisLevel;
            playCrashSound = false;
            playLandingSound = false;
            playEngineSound = false;
            playPassengerIn = false;
            playThankYouSound = false;
            playStartLevelSound = true;
            alreadyPlayedStartLevelSound = false;
            return true;
        }


        /// <summary>
        /// With restart true it also zeroes career money and refills lives to 6. Either way, shift
        /// money is zeroed, the taxi is placed intact at the start and the 100 ms pad delay starts
        /// again. Unlike recallWreck, it leaves the vibration and the passenger and thank-you
        /// requests as they are.
        /// </summary>
        public void reset(bool restart)
        {
            if (restart)
            {
                moneyEarnedInLifetime = 0;
                lifes = 6;
            }

            moneyEarnedInThisShift = 0;
            setWrecked(false);
            position = startingPosition;
            speed = Vector2.Zero;
            collisionRectangle.X = (int)position.X;
            collisionRectangle.Y = (int)position.Y;
            actualCollision = false;
            standingOnBottom = false;
            flightDirectionLeft = true;
            lastLandingGearSwitchTime = 0.0;
            customerInTaxi = -1;
            goal = -1;
            wreckedToGround = false;
            landingGearUp = standardLandingGearUpThisLevel;
            playCrashSound = false;
            playLandingSound = false;
            newLevelDelay = 100.0;
        }


        #endregion

    }
}
