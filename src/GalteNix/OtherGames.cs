/*
 * Shows a screen with a row of seven game box thumbnails, a frame pointer over one of them and,
 * below, a title and several lines of description for the game under the pointer. Initialize must
 * run first. It keeps the Game, loads the background, pointer and box textures through its content
 * manager, sets up the text writer and lays out the thumbnail positions. pointerMoveLeft and
 * pointerMoveRight move the selection one step, clamped to the enum range, and place the frame on
 * the matching thumbnail. Draw renders the textures, writes the text for the current selection and
 * ends with a back-to-menu hint.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;

namespace GalteNix
{
    /// <summary>
    /// All screen state lives in instance fields, so one instance keeps its selection between
    /// calls; only the enum bounds are static.
    /// </summary>
    class OtherGames
    {
        /// <summary>
        /// Top-left corner of the pointer frame. After Initialize it is always the selected
        /// thumbnail's position shifted 3 pixels up and left, so the frame surrounds that
        /// thumbnail.
        /// </summary>
        Vector2 otherGamesPointerPos = Vector2.Zero;

        Vector2 backgroundTexturePosition = Vector2.Zero;

        Texture2D background;
        Texture2D otherGamesPointer;
        /// <summary>
        /// Box images in enum order. Index i must match enum value i and previewTexturePosition[i],
        /// because Draw pairs the two lists by index and the move methods index positions by enum
        /// value.
        /// </summary>
        List<Texture2D> gameBoxTextures;

        //Diese Liste beschreibt die Positionen der Vorschaubilder
        List<Vector2> previewTexturePosition;

        /// <summary>
        /// Values run from 0 to 6 and double as list indices. Adding a game means adding an enum
        /// value, a texture, a position and a switch case in Draw, and moving lastGame.
        /// </summary>
        public enum OtherGamesNumerator { ARE_YOU_FAST_ENOUGH = 0, ASPHALT_JUNGLE, ASTRO_TAXI, ASTRO_TAXI2, AVATAR_CALENDAR, STRATEGY_SOCCER, XMAS_TAXI };
        /// <summary>
        /// Bounds for clamping pointer moves. lastGame must stay the highest value that has both a
        /// texture and a position, or the list lookup in the move methods would go out of range.
        /// </summary>
        static OtherGamesNumerator firstGame = OtherGamesNumerator.ARE_YOU_FAST_ENOUGH;
        static OtherGamesNumerator lastGame = OtherGamesNumerator.XMAS_TAXI;
        /// <summary>
        /// Not assigned in Initialize, so it starts at its default 0, the first game. That matches
        /// the pointer frame that Initialize places over the first thumbnail.
        /// </summary>
        OtherGamesNumerator pointerNumerator;

        /// <summary>
        /// textColor is used for the header and the descriptions, nameColor for the selected game's
        /// title.
        /// </summary>
        Color textColor = Color.LightCyan;
        Color nameColor = Color.Silver;

        /// <summary>
        /// The writer keeps a current color. Each setColor stays in effect for later WriteText
        /// calls, so Draw sets the color again before each group of lines.
        /// </summary>
        ALTANIA_XNA_TTF textWriter;
        Game myGame;

        public void Initialize(Game g)
        {
            myGame = g;

            textWriter = new ALTANIA_XNA_TTF();
            // The writer starts with one font and gets a second added; showBackToMainMenuButton
            // uses that second one.
            textWriter.Initialize(myGame, "Font1");
            textWriter.addFont("xboxControllerSpriteFont");

            background = myGame.Content.Load<Texture2D>("graphics/otherGames/otherBackground");
            otherGamesPointer = myGame.Content.Load<Texture2D>("graphics/OtherGames/otherGamesPointer");

            gameBoxTextures = new List<Texture2D>();
            // The load order must follow the enum order, because the box for enum value i is read
            // from index i.
            gameBoxTextures.Add(myGame.Content.Load<Texture2D>("graphics/OtherGames/AreYouFastEnoughGamebox"));
            gameBoxTextures.Add(myGame.Content.Load<Texture2D>("graphics/OtherGames/AsphaltJungleGamebox"));
            gameBoxTextures.Add(myGame.Content.Load<Texture2D>("graphics/OtherGames/AstroTaxiGamebox"));
            gameBoxTextures.Add(myGame.Content.Load<Texture2D>("graphics/OtherGames/AstroTaxi2Gamebox"));
            gameBoxTextures.Add(myGame.Content.Load<Texture2D>("graphics/OtherGames/AvatarCalendarGamebox"));
            gameBoxTextures.Add(myGame.Content.Load<Texture2D>("graphics/OtherGames/StrategySoccerGamebox"));
            gameBoxTextures.Add(myGame.Content.Load<Texture2D>("graphics/OtherGames/XMASTaxiGamebox"));

            previewTexturePosition = new List<Vector2>();
            // Thumbnails sit in one row at y 150, 93 pixels apart: 80 + 93 = 173, and so on up to
            // 80 + 6 × 93 = 638.
            previewTexturePosition.Add(new Vector2(80, 150));
            previewTexturePosition.Add(new Vector2(173, 150));
            previewTexturePosition.Add(new Vector2(266, 150));
            previewTexturePosition.Add(new Vector2(359, 150));
            previewTexturePosition.Add(new Vector2(452, 150));
            previewTexturePosition.Add(new Vector2(545, 150));
            previewTexturePosition.Add(new Vector2(638, 150));

            //Startposition des Pointers
            otherGamesPointerPos = previewTexturePosition[0];
            // The 3-pixel shift puts the frame's corner just outside the thumbnail. Both move
            // methods repeat the same shift, so all three places must change together.
            otherGamesPointerPos.X -= 3;
            otherGamesPointerPos.Y -= 3;
        }
        public void buttonAPressed()
        {
            
        }

        /// <summary>
        /// Always returns true and changes no state, so the selection stays where it was.
        /// </summary>
        public bool buttonBPressed()
        {
            //Menu beenden
            return true;
        }
        public void pointerMoveLeft()
        {
            // Compares enum values. On the first game (0) the selection stays put instead of
            // dropping to -1, which would break the list lookup below.
            if (pointerNumerator > firstGame)
                pointerNumerator--;

            //Pointer ist einfach auf das Preview-Thumbnail gelegt, deswegen hier der kleine Hack
            otherGamesPointerPos = previewTexturePosition[(int)pointerNumerator];
            // The position is rebuilt from the thumbnail on every call, even when the selection
            // did not change, so the -3 offsets never pile up.
            otherGamesPointerPos.X -= 3;
            otherGamesPointerPos.Y -= 3;
        }

        public void pointerMoveRight()
        {
            // Compares by enum value. On the last game, 6 + 1 = 7 is not <= 6, so the selection
            // stays at 6 and the lookup below stays within the seven positions.
            if (pointerNumerator + 1 <= lastGame)
                pointerNumerator++;

            //Pointer ist einfach auf das Preview-Thumbnail gelegt, deswegen hier der kleine Hack
            otherGamesPointerPos = previewTexturePosition[(int)pointerNumerator];
            otherGamesPointerPos.X -= 3;
            otherGamesPointerPos.Y -= 3;
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            // Textures are drawn inside this Begin/End pair with alpha blending. The text calls
            // after End get the same batch as an argument.
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);

            // The background is drawn first so that the thumbnails and pointer appear on top of
            // it.
            spriteBatch.Draw(background, Vector2.Zero, Color.White);

            // The loop count comes from gameBoxTextures, so previewTexturePosition needs at least
            // as many entries.
            for (int i = 0; i < gameBoxTextures.Count; i++)
                spriteBatch.Draw(gameBoxTextures[i], previewTexturePosition[i], Color.White);

            // The pointer frame is drawn last so it overlays its thumbnail.
            spriteBatch.Draw(otherGamesPointer, otherGamesPointerPos, Color.White);

            spriteBatch.End();

            //Informationen über das aktuelle Spiel
            textWriter.setColor(textColor);
            // The header line is written for every selection, before the game-specific text.
            textWriter.WriteText(400, 100, 1.25f, "Games by Rennelin - www.Rennelin.com", spriteBatch);

            // Each case writes the title in nameColor at y 310, then switches to textColor for
            // description lines from y 360 on, 30 pixels apart. Title x varies from 400 to 420
            // from game to game.
            switch (pointerNumerator)
            {
                case OtherGamesNumerator.ARE_YOU_FAST_ENOUGH:
                    {
                        textWriter.setColor(nameColor);
                        textWriter.WriteText(400, 310, 1.5f, "Are you fast enough?", spriteBatch);

                        textWriter.setColor(textColor);
                        textWriter.WriteText(400, 360, 1.1f, "'Are you fast enough?' will challenge your reactions.", spriteBatch);
                        textWriter.WriteText(400, 390, 1.1f, "Build one line after another to reach the specified height.", spriteBatch);
                    }
                    break;

                case OtherGamesNumerator.ASPHALT_JUNGLE:
                    {
                        textWriter.setColor(nameColor);
                        textWriter.WriteText(410, 310, 1.5f, "Asphalt Jungle", spriteBatch);

                        textWriter.setColor(textColor);
                        textWriter.WriteText(400, 360, 1.1f, "In Asphalt Jungle you have to build a solid road for a car ", spriteBatch);
                        textWriter.WriteText(400, 390, 1.1f, "by rotating existing road fields. Your goal is to let ", spriteBatch);
                        textWriter.WriteText(400, 420, 1.1f, "the car drive along the road as long as possible.", spriteBatch);
                        textWriter.WriteText(400, 450, 1.1f, "Play thousands of random levels and master all difficulty", spriteBatch);
                        textWriter.WriteText(400, 480, 1.1f, "levels from easy to impossible", spriteBatch);
                    }
                    break;

                case OtherGamesNumerator.ASTRO_TAXI:
                    {
                        textWriter.setColor(nameColor);
                        textWriter.WriteText(410, 310, 1.5f, "Astro Taxi", spriteBatch);

                        textWriter.setColor(textColor);
                        textWriter.WriteText(400, 360, 1.1f, "Astro Taxi is a 2D flying game. You have been engaged as", spriteBatch);
                        textWriter.WriteText(400, 390, 1.1f, "the first pilot of the brand-new and experimental Astro Taxi (YEAH!).", spriteBatch);
                        textWriter.WriteText(400, 420, 1.1f, "Bring all your passengers to their destinations and prove that", spriteBatch);
                        textWriter.WriteText(400, 450, 1.1f, "travelling with an Astro Taxi is the fastest and most secure", spriteBatch);
                        textWriter.WriteText(400, 480, 1.1f, "possibility to travel.", spriteBatch);
                    }
                    break;

                case OtherGamesNumerator.ASTRO_TAXI2:
                    {
                        textWriter.setColor(nameColor);
                        textWriter.WriteText(410, 310, 1.5f, "Astro Taxi 2", spriteBatch);

                        textWriter.setColor(textColor);
                        textWriter.WriteText(400, 360, 1.1f, "Astro Taxi 2 introduces the feature you could not even imagine", spriteBatch);
                        textWriter.WriteText(400, 390, 1.1f, "in your wildest dreams: Multiplayer!!! Play the new duel mode", spriteBatch);
                        textWriter.WriteText(400, 420, 1.1f, "and beat your friends or play the party mode with up to", spriteBatch);
                        textWriter.WriteText(400, 450, 1.1f, "8 Players and be the king of your Astro Taxi party.", spriteBatch);
                    }
                    break;

                case OtherGamesNumerator.AVATAR_CALENDAR:
                    {
                        textWriter.setColor(nameColor);
                        textWriter.WriteText(420, 310, 1.5f, "Avatar Calendar", spriteBatch);

                        textWriter.setColor(textColor);
                        textWriter.WriteText(400, 360, 1.1f, "Do you always forget your friends birthday?", spriteBatch);
                        textWriter.WriteText(400, 390, 1.1f, "Or did you ever miss an appointment?", spriteBatch);
                        textWriter.WriteText(400, 420, 1.1f, "Now you can organize all your dates on your Xbox", spriteBatch);
                        textWriter.WriteText(400, 450, 1.1f, "with Avatar Calendar", spriteBatch);
                    }
                    break;

                case OtherGamesNumerator.STRATEGY_SOCCER:
                    {
                        textWriter.setColor(nameColor);
                        textWriter.WriteText(420, 310, 1.5f, "Strategy Soccer", spriteBatch);

                        textWriter.setColor(textColor);
                        textWriter.WriteText(400, 360, 1.1f, "Defeat your friends in a soccer game like you have ", spriteBatch);
                        textWriter.WriteText(400, 390, 1.1f, "never done before ... TURN-BASED!!!", spriteBatch);
                        textWriter.WriteText(400, 420, 1.1f, "Select your favorite nation from MORE THAN 36 Teams ", spriteBatch);
                        textWriter.WriteText(400, 450, 1.1f, "from all over the World (37 Teams to be precise ;)", spriteBatch);
                    }
                    break;

                case OtherGamesNumerator.XMAS_TAXI:
                    {
                        textWriter.setColor(nameColor);
                        textWriter.WriteText(410, 310, 1.5f, "XMAS Taxi", spriteBatch);

                        textWriter.setColor(textColor);
                        textWriter.WriteText(400, 360, 1.1f, "XMAS Taxi is the sequel to Astro Taxi.", spriteBatch);
                        textWriter.WriteText(400, 390, 1.1f, "XMAS Taxi brings you 24 new christmas themed levels, ", spriteBatch);
                        textWriter.WriteText(400, 420, 1.1f, "a wicked XMAS cap and the challenge to bring your customers", spriteBatch);
                        textWriter.WriteText(400, 450, 1.1f, "right on time to their XMAS party", spriteBatch);
                    }
                    break;
            }
            // Drawn after the switch. It sets its own color, so the text color left by the last
            // case does not carry over.
            showBackToMainMenuButton(spriteBatch);
        }

        public void showBackToMainMenuButton(SpriteBatch spriteBatch)
        {
            // Sets white itself, so the hint does not depend on whatever color an earlier caller
            // left on the writer.
            textWriter.setColor(Color.White);
            // The second font is the controller sprite font added in Initialize, so the ")"
            // character is shown as a button icon rather than as text.
            textWriter.WriteText(520, 505, 0.4f, ")", spriteBatch, ALTANIA_XNA_TTF.Values.Right);
            // The label is written at full scale, to the right of the button icon drawn at x 520.
            textWriter.WriteText(625, 505, 1f, "Back To Main Menu", spriteBatch);
        }
    }
}
