/*
 * Runs a player-setup screen where up to four gamepads each pick a side (left, right or neither)
 * by pushing the left stick, then confirm with A or back out with B. Initialize must run first,
 * because it builds the four-slot lists that activate, Update and Draw index by PlayerIndex.
 * activate resets every slot and sets the side limits. Each Update then polls every pad and keeps
 * its previous and current state, so button presses and stick pushes act only on the frame they
 * begin. Update ends the screen by clearing active, and the getters map the chosen sides back to
 * PlayerIndex values.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

namespace GalteNix
{
    class ALTANIA_ControllerSelector
    {
        /// <summary>
        /// NOT_CONNECTED marks a slot whose pad is absent or of a rejected type; NONE is a usable
        /// pad that has not picked a side.
        /// </summary>
        public enum SideSelector { NOT_CONNECTED, NONE, LEFT, RIGHT };
        /// <summary>
        /// Shared by all pads and reset by activate. The first A press seen going down after that
        /// only clears this flag, so an A held over from the previous screen does not confirm.
        /// </summary>
        private bool ignoreFirstButtonPress = true;

        /// <summary>
        /// The minimum number of pads with a side needed to confirm. activate never changes it,
        /// unlike the three limits below, whose defaults hold only until activate is called.
        /// </summary>
        int minNrOfGamepads = 2;
        int maxNrOfGamepadsRight = 4;
        int maxNrOfGamepadsLeft = 4;
        int maxNrOfTotalGamepads = 4;

        Game myGame;
        ALTANIA_XNA_TTF textWriter;

        Texture2D background;
        Texture2D gamepadTexture;
        Texture2D taxiLeft;
        Texture2D taxiRight;
        Vector2 taxiLeftPos;
        Vector2 taxiRightPos;

        /// <summary>
        /// Only the X of these three vectors sets the left, middle and right columns; Draw
        /// overwrites their Y for each row and puts it back to 155 afterwards.
        /// </summary>
        Vector2 leftPos;
        Vector2 middlePos;
        Vector2 rightPos;

        /// <summary>
        /// Update clears active both on a valid confirm and on a B press, but sets
        /// abortControllerSelection only on B, so that flag tells the two endings apart.
        /// </summary>
        public bool active;
        public bool abortControllerSelection;

        /// <summary>
        /// One entry per pad slot, indexed by (int)PlayerIndex, so slot 0 belongs to
        /// PlayerIndex.One.
        /// </summary>
        public List<SideSelector> sideSelectorList;
        /// <summary>
        /// Per-slot states from this frame and the last; comparing the two turns held buttons and
        /// stick positions into one-frame edges. The initial entries are default states, with
        /// buttons released and sticks centred.
        /// </summary>
        List<GamePadState> currentGamePadStateList;
        List<GamePadState> previousGamePadStateList;

        /// <summary>
        /// Game time in milliseconds of the last refused A confirm; Draw shows the warning until
        /// 1500 ms have passed since it.
        /// </summary>
        double showFalseButtonAPress = 0;

        /// <summary>
        /// Must run before activate, Update or Draw: it creates the four slots and loads the
        /// textures through the game's content manager.
        /// </summary>
        public void Initialize(Game g)
        {
            myGame = g;

            sideSelectorList = new List<SideSelector>();
            previousGamePadStateList = new List<GamePadState>();
            currentGamePadStateList = new List<GamePadState>();

            textWriter = new ALTANIA_XNA_TTF();
            textWriter.Initialize(myGame,"MenuFont");

            // Always four slots, matching PlayerIndex.One to Four, which Update and Draw loop
            // over.
            for (int i = 0; i < 4; i++)
            {
                sideSelectorList.Add(SideSelector.NOT_CONNECTED);
                sideSelectorList[i] = SideSelector.NOT_CONNECTED;

                previousGamePadStateList.Add(new GamePadState());
                currentGamePadStateList.Add(new GamePadState());
            }

            background = myGame.Content.Load<Texture2D>("graphics/background_space");
            gamepadTexture = myGame.Content.Load<Texture2D>("graphics/controller/gamepad");
            taxiLeft = myGame.Content.Load<Texture2D>("graphics/controller/taxi_yellow");
            taxiRight = myGame.Content.Load<Texture2D>("graphics/controller/taxi_red");

            taxiLeftPos = new Vector2(100, 270);
            taxiRightPos = new Vector2(510, 270);
            leftPos = new Vector2(130, 155);
            middlePos = new Vector2(330, 155);
            rightPos = new Vector2(530, 155);

        }

        /// <summary>
        /// Starts a new selection. Every slot goes back to NOT_CONNECTED, so earlier choices are
        /// dropped and connected pads come up as NONE on the first Update. The three arguments
        /// replace the per-side and total limits, while the minimum of 2 stays.
        /// </summary>
        public void activate(int _maxNrOfGamepadsLeft, int _maxNrOfGamepadsRight, int _maxNumberOfTotalGamepads)
        {
            active = true;
            ignoreFirstButtonPress = true;
            abortControllerSelection = false;

            maxNrOfGamepadsLeft = _maxNrOfGamepadsLeft;
            maxNrOfGamepadsRight = _maxNrOfGamepadsRight;
            maxNrOfTotalGamepads = _maxNumberOfTotalGamepads;

            for (int i = 0; i < sideSelectorList.Count; i++)
            {
                sideSelectorList[i] = SideSelector.NOT_CONNECTED;
            }
        }

        /// <summary>
        /// Returns the pad in the nr-th slot that holds a side, counting from 1 in slot order. Both
        /// nr = 0 and nr above the number of chosen pads reach the throw. Example: sides NONE,
        /// LEFT, NOT_CONNECTED, RIGHT give Two for nr = 1 and Four for nr = 2.
        /// </summary>
        public PlayerIndex getActivePlayerNr(int nr)
        {
            int counter = 0;
            for (int i = 0; i < sideSelectorList.Count; i++)
            {
                if ( sideSelectorList[i] == SideSelector.LEFT || sideSelectorList[i] == SideSelector.RIGHT)
                {
                    counter++;
                    if (counter == nr)
                    {
                        switch (i)
                        {
                            case 0: return PlayerIndex.One;
                            case 1: return PlayerIndex.Two;
                            case 2: return PlayerIndex.Three;
                            case 3: return PlayerIndex.Four;
                        }
                    }
                }
            }
            throw new Exception("controller selector exception");
        }

        /// <summary>
        /// Returns the lowest-numbered left pad. With no left pad it falls to getRightPlayer, which
        /// returns the first right pad or throws if no pad has a side.
        /// </summary>
        public PlayerIndex getLeftPlayer()
        {
            for (int i = 0; i < sideSelectorList.Count; i++)
            {
                if (sideSelectorList[i] == SideSelector.LEFT)
                {
                    switch (i)
                    {
                        case 0: return PlayerIndex.One;
                        case 1: return PlayerIndex.Two;
                        case 2: return PlayerIndex.Three;
                        case 3: return PlayerIndex.Four;
                    }
                }
            }
            return getRightPlayer();
        }
        /// <summary>
        /// Mirror of getLeftPlayer: the first right pad, or else the first left pad, which
        /// getActivePlayerNr(1) finds; it throws when no pad has a side.
        /// </summary>
        public PlayerIndex getRightPlayer()
        {
            for (int i = 0; i < sideSelectorList.Count; i++)
            {
                if (sideSelectorList[i] == SideSelector.RIGHT)
                {
                    switch (i)
                    {
                        case 0: return PlayerIndex.One;
                        case 1: return PlayerIndex.Two;
                        case 2: return PlayerIndex.Three;
                        case 3: return PlayerIndex.Four;
                    }
                }
            }
            return getActivePlayerNr(1);
        }

        /// <summary>
        /// Counts pads that chose either side; NONE and NOT_CONNECTED slots are not counted.
        /// </summary>
        public int getNrOfSelectedGamepads()
        {
            int counter = 0;

            for (int i = 0; i < sideSelectorList.Count; i++)
            {
                if (sideSelectorList[i] == SideSelector.LEFT)
                    counter++;
                if (sideSelectorList[i] == SideSelector.RIGHT)
                    counter++;
            }

            return counter;
        }

        /// <summary>
        /// Reads the stored state, so it reflects the latest poll in Update rather than a fresh
        /// one. A pad passes only if it is connected and is not a guitar, alternate guitar, dance
        /// pad, drum kit or wheel; any other type, including an ordinary gamepad, passes.
        /// </summary>
        public bool IsAcceptablePad(PlayerIndex index)
        {
            if (currentGamePadStateList[(int) index].IsConnected)
            {
                if (GamePad.GetCapabilities(index).GamePadType != GamePadType.Guitar)
                {
                    if (GamePad.GetCapabilities(index).GamePadType != GamePadType.AlternateGuitar)
                    {
                        if (GamePad.GetCapabilities(index).GamePadType != GamePadType.DancePad)
                        {
                            if (GamePad.GetCapabilities(index).GamePadType != GamePadType.DrumKit)
                            {
                                return (GamePad.GetCapabilities(index).GamePadType != GamePadType.Wheel);
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Does nothing while inactive. For each pad, in order, it refreshes the states, drops an
        /// unusable pad to NOT_CONNECTED, promotes a newly usable one to NONE, then handles B, A
        /// and the stick. A confirm or a side change returns at once, so pads after it are not
        /// polled until the next call.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            if(!active) return;

            for (PlayerIndex index = PlayerIndex.One; index <= PlayerIndex.Four; index++)
            {
                // The shift comes before the read, so the stored previous state is the one from
                // the last call that reached this pad.
                previousGamePadStateList[(int)index] = currentGamePadStateList[(int)index];
                currentGamePadStateList[(int)index] = GamePad.GetState(index);

                // Checked every frame, so a pad unplugged during selection loses its side at once
                // and starts again from NONE when reconnected.
                if (!IsAcceptablePad(index))
                {
                    sideSelectorList[(int)index] = SideSelector.NOT_CONNECTED;
                    continue;
                }

                if (sideSelectorList[(int)index] == SideSelector.NOT_CONNECTED)
                {
                    sideSelectorList[(int)index] = SideSelector.NONE;
                }

                // A new B press from any usable pad cancels the whole screen. Only the frame B
                // goes down counts, so holding B aborts once.
                if (currentGamePadStateList[(int)index].Buttons.B == ButtonState.Pressed)
                {
                    if (previousGamePadStateList[(int)index].Buttons.B == ButtonState.Released)
                    {
                        abortControllerSelection = true;
                        active = false;
                    }
                }

                // Unlike B and the stick, A confirms on the current state alone; only the press
                // that clears ignoreFirstButtonPress must be going down.
                if (currentGamePadStateList[(int)index].Buttons.A == ButtonState.Pressed)
                {
                    if (ignoreFirstButtonPress)
                    {
                        ignoreFirstButtonPress = previousGamePadStateList[(int)index].Buttons.A == ButtonState.Pressed;
                    }
                    else
                    {
                        // Counts sides over all four slots, not just the pad that pressed A.
                        int leftCounter = 0;
                        int rightCounter = 0;
                        for (int i = 0; i < sideSelectorList.Count; i++)
                        {
                            if (sideSelectorList[i] == SideSelector.LEFT)
                                leftCounter++;
                            if (sideSelectorList[i] == SideSelector.RIGHT)
                                rightCounter++;
                        }


                        // For example, one left and one right pad gives 1 + 1 >= 2 and confirms,
                        // provided neither side nor the total is over its limit.
                        if (leftCounter + rightCounter >= minNrOfGamepads && rightCounter <= maxNrOfGamepadsRight && leftCounter <= maxNrOfGamepadsLeft
                            && leftCounter + rightCounter <= maxNrOfTotalGamepads)
                        {
                            active = false;
                            return;
                        }
                        else
                        {
                            // A refused confirm only stamps the time. While A is held, every frame
                            // restamps it, which keeps the warning on screen.
                            showFalseButtonAPress = gameTime.TotalGameTime.TotalMilliseconds;
                        }
                    }
                }

                // canChange is cleared only when the side being pushed toward is full; the pad
                // then stays NONE.
                bool canChange = true;
                switch ( sideSelectorList[(int)index])
                {
                    case SideSelector.NONE:
                        {
                           
                                // A push counts only on the frame the stick X crosses -0.2 from
                                // above, and holding it left does not retry. A pad refused by a
                                // full side must move back past the threshold and push again.
                                if (currentGamePadStateList[(int)index].ThumbSticks.Left.X <= -0.2f)
                                {
                                    if (previousGamePadStateList[(int)index].ThumbSticks.Left.X > -0.2f)
                                    {
                                        //left
                                        int counter = 0;
                                        for (int i = 0; i < sideSelectorList.Count; i++)
                                        {
                                            if (sideSelectorList[i] == SideSelector.LEFT)
                                            {
                                                counter++;
                                            }
                                        }

                                        // Example: with maxNrOfGamepadsLeft = 1 and one pad
                                        // already LEFT, counter is 1, so the change is refused and
                                        // this pad stays in the middle.
                                        if (counter >= maxNrOfGamepadsLeft)
                                        {
                                            canChange = false;
                                        }

                                        if (canChange)
                                        {
                                            sideSelectorList[(int)index] = SideSelector.LEFT;
                                            return;
                                        }
                                    }
                                }
                                // Mirror of the left push: the stick X must cross +0.2 from below,
                                // and the change is refused when the right side already holds
                                // maxNrOfGamepadsRight pads.
                                if (currentGamePadStateList[(int)index].ThumbSticks.Left.X >= 0.2f)
                                {
                                    if (previousGamePadStateList[(int)index].ThumbSticks.Left.X < 0.2f)
                                    {
                                        //right
                                        int counter = 0;
                                        for (int i = 0; i < sideSelectorList.Count; i++)
                                        {
                                            if (sideSelectorList[i] == SideSelector.RIGHT)
                                            {
                                                counter++;
                                            }
                                        }
                                        if (counter >= maxNrOfGamepadsRight)
                                        {
                                            canChange = false;
                                        }
                                        if (canChange)
                                        {
                                            sideSelectorList[(int)index] = SideSelector.RIGHT;
                                            return;
                                        }
                                    }
                                }
                            break;
                        }
                    // A left pad leaves its side by pushing right, which returns it to NONE rather
                    // than straight to RIGHT, so crossing over takes a second push. Leaving needs
                    // no limit check.
                    case SideSelector.LEFT:
                        {
                            if (currentGamePadStateList[(int)index].ThumbSticks.Left.X >= 0.2f)
                            {
                                if (previousGamePadStateList[(int)index].ThumbSticks.Left.X < 0.2f)
                                {
                                    sideSelectorList[(int)index] = SideSelector.NONE;
                                    //left -> off
                                }
                            }
                            break;
                        }
                    case SideSelector.RIGHT:
                        {
                            if (currentGamePadStateList[(int)index].ThumbSticks.Left.X <= -0.2f)
                            {
                                if (previousGamePadStateList[(int)index].ThumbSticks.Left.X > -0.2f)
                                {
                                    sideSelectorList[(int)index] = SideSelector.NONE;
                                    //right -> off
                                }
                            }
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Draws nothing while inactive. Each slot gets a row at i*110 + 120, giving Y = 120, 230,
        /// 340 and 450 for slots 0 to 3. Its pad icon goes in the left, middle or right column
        /// according to its side, and disconnected slots are drawn grey in the middle.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch, GameTime gameTime)
        {
            if (!active) return;

            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);

            spriteBatch.Draw(background, Vector2.Zero, Color.White);
            spriteBatch.Draw(taxiLeft, taxiLeftPos, Color.White);
            spriteBatch.Draw(taxiRight, taxiRightPos, Color.White);

            int height = 0;

            for (int i = 0; i < sideSelectorList.Count; i++)
            {
                height = i * 110 + 120;

                switch (sideSelectorList[i])
                {
                    
                    case SideSelector.LEFT:
                        {
                            leftPos.Y = height;
                            spriteBatch.Draw(gamepadTexture, leftPos, Color.White);
                            break;
                        }

                    case SideSelector.NONE:
                        {
                            middlePos.Y = height;
                            spriteBatch.Draw(gamepadTexture, middlePos, Color.White);
                            break;
                        }
                    case SideSelector.RIGHT:
                        {
                            rightPos.Y = height;    
                            spriteBatch.Draw(gamepadTexture, rightPos, Color.White);
                            break;
                        }
                    case SideSelector.NOT_CONNECTED:
                        {
                            middlePos.Y = height;
                            spriteBatch.Draw(gamepadTexture, middlePos, Color.Gray);
                            break;
                        }
                }
            }

            spriteBatch.End();

            // Restores the shared position vectors to their Initialize Y after the loop has moved
            // them row by row.
            leftPos.Y = 155;
            middlePos.Y = 155;
            rightPos.Y = 155;
            textWriter.setColor(Color.White);
            textWriter.WriteText(385, 100, 0.5f, "Choose your color", spriteBatch, 0);

            // Shows the warning for 1500 ms after the last refused confirm; for example, a refusal
            // at 10000 ms keeps it up until game time passes 11500.
            if (showFalseButtonAPress + 1500 > gameTime.TotalGameTime.TotalMilliseconds)
            {
                textWriter.WriteText(400, 220, 0.5f, "You must choose 2 controllers", spriteBatch, 0);
            }
            
        }
    }
}
