/*
 * Builds a typed name for a highscore entry by polling the keyboard once per Update call and
 * turning new key presses into characters, then draws the prompt and the current name. Initialize
 * must run first: it creates the text writer that Draw uses and empties the name. Update appends
 * letters or spaces, deletes on Backspace and sets the completion flag on Enter. Callers poll
 * isInputComplete and then read getInputString. startNewInput only clears the flag, so any text
 * already typed stays and new typing extends it.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

namespace AstroTaxi
{
    public class KeyboardHighscoreInput
    {
        /// <summary>
        /// Only used to hand the game to the text writer during Initialize.
        /// </summary>
        Game myGame;
        /// <summary>
        /// Name typed so far: empty after Initialize, changed by at most one character per Update,
        /// and capped at 16 characters by the length check in Update.
        /// </summary>
        string inputString;
        /// <summary>
        /// Starts false, is set true only by a fresh Enter press and is cleared only by
        /// startNewInput; while it is true, Update returns before reading the keyboard.
        /// </summary>
        bool inputComplete;
        /// <summary>
        /// Text renderer created and loaded with the "MenuFont" asset in Initialize; Draw uses it
        /// for every string.
        /// </summary>
        GalteNix.ALTANIA_XNA_TTF textWriter;

        /// <summary>
        /// Keyboard snapshot from the previous Update; a key counts as pressed only if it is up
        /// here and down in actualKeyboardState, so holding a key adds one character, not one per
        /// frame.
        /// </summary>
        KeyboardState previousKeyboardState;
        KeyboardState actualKeyboardState;

        /// <summary>
        /// Call once before Update or Draw; it also resets the typed name to empty.
        /// </summary>
        public void Initialize(Game g)
        {
            myGame = g;
            inputString = "";
            textWriter = new GalteNix.ALTANIA_XNA_TTF();
            textWriter.Initialize(myGame, "MenuFont");
        }

        /// <summary>
        /// Reopens input after a finished entry without clearing inputString.
        /// </summary>
        public void startNewInput()
        {
            inputComplete = false;
        }

        public bool isInputComplete()
        {
            return inputComplete;
        }

        public string getInputString()
        {
            return inputString;
        }

        /// <summary>
        /// Reads the keyboard and applies at most one edit per call, in this priority: Enter, then
        /// Backspace, then the first new letter from A to Z, then Space.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            // Because this return comes before the snapshot shift, both snapshots freeze while
            // input is complete; the first Update after startNewInput compares against the state
            // taken when Enter finished the last entry, so an Enter still held is not seen as a
            // new press.
            if (inputComplete)
                return;

            // The shift must happen before the new read, or both snapshots would hold the same
            // state and no press would ever register.
            previousKeyboardState = actualKeyboardState;
            actualKeyboardState = Keyboard.GetState();

            // Enter takes priority over every other key in the same frame and adds no character.
            if (actualKeyboardState.IsKeyDown(Keys.Enter) && previousKeyboardState.IsKeyUp(Keys.Enter))
            {
                inputComplete = true;
                return;
            }
            else if (actualKeyboardState.IsKeyDown(Keys.Back) && previousKeyboardState.IsKeyUp(Keys.Back))
            {
                // Guards the empty case, where Substring would get a length of -1.
                if (inputString.Length > 0)
                {
                    inputString = inputString.Substring(0, inputString.Length - 1);
                }
                return;
            }

            // The cap sits after Enter and Backspace so both still work on a full name; at 15
            // characters one more is accepted (giving 16), and at 16 all typing is ignored.
            if (inputString.Length > 15)
                return;

            // The else-if chain accepts only the first new letter in alphabetical order; if A and
            // C go down in the same frame, only "a" is added, and C is lost because on the next
            // call it is already down in previousKeyboardState.
            if (actualKeyboardState.IsKeyDown(Keys.A) && previousKeyboardState.IsKeyUp(Keys.A))
            {
                // Shift is checked on the current state only, not as a new press, so holding
                // either Shift key across several letters makes each of them uppercase.
                if (actualKeyboardState.IsKeyDown(Keys.RightShift) || actualKeyboardState.IsKeyDown(Keys.LeftShift))
                    inputString += "A";
                else
                    inputString += "a";
            }
            else if (actualKeyboardState.IsKeyDown(Keys.B) && previousKeyboardState.IsKeyUp(Keys.B))
            {
                if (actualKeyboardState.IsKeyDown(Keys.RightShift) || actualKeyboardState.IsKeyDown(Keys.LeftShift))
                    inputString += "B";
                else
                    inputString += "b";
            }
            else if (actualKeyboardState.IsKeyDown(Keys.C) && previousKeyboardState.IsKeyUp(Keys.C))
            {
                if (actualKeyboardState.IsKeyDown(Keys.RightShift) || actualKeyboardState.IsKeyDown(Keys.LeftShift))
                    inputString += "C";
                else
                    inputString += "c";
            }
            else if (actualKeyboardState.IsKeyDown(Keys.D) && previousKeyboardState.IsKeyUp(Keys.D))
            {
                if (actualKeyboardState.IsKeyDown(Keys.RightShift) || actualKeyboardState.IsKeyDown(Keys.LeftShift))
                    inputString += "D";
                else
                    inputString += "d";
            }
            else if (actualKeyboardState.IsKeyDown(Keys.E) && previousKeyboardState.IsKeyUp(Keys.E))
            {
                if (actualKeyboardState.IsKeyDown(Keys.RightShift) || actualKeyboardState.IsKeyDown(Keys.LeftShift))
                    inputString += "E";
                else
                    inputString += "e";
            }
            else if (actualKeyboardState.IsKeyDown(Keys.F) && previousKeyboardState.IsKeyUp(Keys.F))
            {
                if (actualKeyboardState.IsKeyDown(Keys.RightShift) || actualKeyboardState.IsKeyDown(Keys.LeftShift))
                    inputString += "F";
                else
                    inputString += "f";
            }
            else if (actualKeyboardState.IsKeyDown(Keys.G) && previousKeyboardState.IsKeyUp(Keys.G))
            {
                if (actualKeyboardState.IsKeyDown(Keys.RightShift) || actualKeyboardState.IsKeyDown(Keys.LeftShift))
                    inputString += "G";
                else
                    inputString += "g";
            }
            else if (actualKeyboardState.IsKeyDown(Keys.H) && previousKeyboardState.IsKeyUp(Keys.H))
            {
                if (actualKeyboardState.IsKeyDown(Keys.RightShift) || actualKeyboardState.IsKeyDown(Keys.LeftShift))
                    inputString += "H";
                else
                    inputString += "h";
            }
            else if (actualKeyboardState.IsKeyDown(Keys.I) && previousKeyboardState.IsKeyUp(Keys.I))
            {
                if (actualKeyboardState.IsKeyDown(Keys.RightShift) || actualKeyboardState.IsKeyDown(Keys.LeftShift))
                    inputString += "I";
                else
                    inputString += "i";
            }
            else if (actualKeyboardState.IsKeyDown(Keys.J) && previousKeyboardState.IsKeyUp(Keys.J))
            {
                if (actualKeyboardState.IsKeyDown(Keys.RightShift) || actualKeyboardState.IsKeyDown(Keys.LeftShift))
                    inputString += "J";
                else
                    inputString += "j";
            }
            else if (actualKeyboardState.IsKeyDown(Keys.K) && previousKeyboardState.IsKeyUp(Keys.K))
            {
                if (actualKeyboardState.IsKeyDown(Keys.RightShift) || actualKeyboardState.IsKeyDown(Keys.LeftShift))
                    inputString += "K";
                else
                    inputString += "k";
            }
            else if (actualKeyboardState.IsKeyDown(Keys.L) && previousKeyboardState.IsKeyUp(Keys.L))
            {
                if (actualKeyboardState.IsKeyDown(Keys.RightShift) || actualKeyboardState.IsKeyDown(Keys.LeftShift))
                    inputString += "L";
                else
                    inputString += "l";
            }
            else if (actualKeyboardState.IsKeyDown(Keys.M) && previousKeyboardState.IsKeyUp(Keys.M))
            {
                if (actualKeyboardState.IsKeyDown(Keys.RightShift) || actualKeyboardState.IsKeyDown(Keys.LeftShift))
                    inputString += "M";
                else
                    inputString += "m";
            }
            else if (actualKeyboardState.IsKeyDown(Keys.N) && previousKeyboardState.IsKeyUp(Keys.N))
            {
                if (actualKeyboardState.IsKeyDown(Keys.RightShift) || actualKeyboardState.IsKeyDown(Keys.LeftShift))
                    inputString += "N";
                else
                    inputString += "n";
            }
            else if (actualKeyboardState.IsKeyDown(Keys.O) && previousKeyboardState.IsKeyUp(Keys.O))
            {
                if (actualKeyboardState.IsKeyDown(Keys.RightShift) || actualKeyboardState.IsKeyDown(Keys.LeftShift))
                    inputString += "O";
                else
                    inputString += "o";
            }
            else if (actualKeyboardState.IsKeyDown(Keys.P) && previousKeyboardState.IsKeyUp(Keys.P))
            {
                if (actualKeyboardState.IsKeyDown(Keys.RightShift) || actualKeyboardState.IsKeyDown(Keys.LeftShift))
                    inputString += "P";
                else
                    inputString += "p";
            }
            else if (actualKeyboardState.IsKeyDown(Keys.Q) && previousKeyboardState.IsKeyUp(Keys.Q))
            {
                if (actualKeyboardState.IsKeyDown(Keys.RightShift) || actualKeyboardState.IsKeyDown(Keys.LeftShift))
                    inputString += "Q";
                else
                    inputString += "q";
            }
            else if (actualKeyboardState.IsKeyDown(Keys.R) && previousKeyboardState.IsKeyUp(Keys.R))
            {
                if (actualKeyboardState.IsKeyDown(Keys.RightShift) || actualKeyboardState.IsKeyDown(Keys.LeftShift))
                    inputString += "R";
                else
                    inputString += "r";
            }
            else if (actualKeyboardState.IsKeyDown(Keys.S) && previousKeyboardState.IsKeyUp(Keys.S))
            {
                if (actualKeyboardState.IsKeyDown(Keys.RightShift) || actualKeyboardState.IsKeyDown(Keys.LeftShift))
                    inputString += "S";
                else
                    inputString += "s";
            }
            else if (actualKeyboardState.IsKeyDown(Keys.T) && previousKeyboardState.IsKeyUp(Keys.T))
            {
                if (actualKeyboardState.IsKeyDown(Keys.RightShift) || actualKeyboardState.IsKeyDown(Keys.LeftShift))
                    inputString += "T";
                else
                    inputString += "t";
            }
            else if (actualKeyboardState.IsKeyDown(Keys.U) && previousKeyboardState.IsKeyUp(Keys.U))
            {
                if (actualKeyboardState.IsKeyDown(Keys.RightShift) || actualKeyboardState.IsKeyDown(Keys.LeftShift))
                    inputString += "U";
                else
                    inputString += "u";
            }
            else if (actualKeyboardState.IsKeyDown(Keys.V) && previousKeyboardState.IsKeyUp(Keys.V))
            {
                if (actualKeyboardState.IsKeyDown(Keys.RightShift) || actualKeyboardState.IsKeyDown(Keys.LeftShift))
                    inputString += "V";
                else
                    inputString += "v";
            }
            else if (actualKeyboardState.IsKeyDown(Keys.W) && previousKeyboardState.IsKeyUp(Keys.W))
            {
                if (actualKeyboardState.IsKeyDown(Keys.RightShift) || actualKeyboardState.IsKeyDown(Keys.LeftShift))
                    inputString += "W";
                else
                    inputString += "w";
            }
            else if (actualKeyboardState.IsKeyDown(Keys.X) && previousKeyboardState.IsKeyUp(Keys.X))
            {
                if (actualKeyboardState.IsKeyDown(Keys.RightShift) || actualKeyboardState.IsKeyDown(Keys.LeftShift))
                    inputString += "X";
                else
                    inputString += "x";
            }
            else if (actualKeyboardState.IsKeyDown(Keys.Y) && previousKeyboardState.IsKeyUp(Keys.Y))
            {
                if (actualKeyboardState.IsKeyDown(Keys.RightShift) || actualKeyboardState.IsKeyDown(Keys.LeftShift))
                    inputString += "Y";
                else
                    inputString += "y";
            }
            else if (actualKeyboardState.IsKeyDown(Keys.Z) && previousKeyboardState.IsKeyUp(Keys.Z))
            {
                if (actualKeyboardState.IsKeyDown(Keys.RightShift) || actualKeyboardState.IsKeyDown(Keys.LeftShift))
                    inputString += "Z";
                else
                    inputString += "z";
            }
            else if (actualKeyboardState.IsKeyDown(Keys.Space) && previousKeyboardState.IsKeyUp(Keys.Space))
            {
                // Space has no case variant; keys not listed here, such as digits, add nothing.
                inputString += " ";
            }
        }

        /// <summary>
        /// Draws the fixed prompt lines, the current name and a continue hint, setting the color
        /// before each group so the name stands out from the surrounding text.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch)
        {
            textWriter.setColor(Color.BlueViolet);
            textWriter.WriteText(400, 100, 0.75f, "You have reached a new Highscore", spriteBatch, 0);
            textWriter.WriteText(400, 150, 0.75f, "Type your name: ", spriteBatch, 0);

            textWriter.setColor(Color.Aquamarine);
            // The name is drawn every frame, including after input is complete, so the final text
            // stays visible until the caller stops drawing.
            textWriter.WriteText(400, 250, 0.75f, inputString, spriteBatch, 0);

            // Switches back to the prompt color for the bottom hint.
            textWriter.setColor(Color.BlueViolet);
            textWriter.WriteText(630, 565, 0.5f, "Press ENTER to continue ", spriteBatch, 0);
        }
    }
}
