/*
 * Shows a fixed credits screen. Initialize stores the game, sets up a text writer for the Font1
 * font and loads a space background; Initialize must run before Draw. Draw then paints the
 * background and six text lines at x = 400, with rows from y = 100 to y = 410.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using GalteNix;

namespace AstroTaxi
{
    class Credits    
    {
        Vector2 backgroundTexturePosition = Vector2.Zero;
        Texture2D backgroundTexture;

        ALTANIA_XNA_TTF textWriter;

        Game myGame;

        public void Initialize(Game g)
        {
            myGame = g;

            textWriter = new ALTANIA_XNA_TTF();
            textWriter.Initialize(myGame, "Font1");

            backgroundTexture = myGame.Content.Load<Texture2D>("graphics/background_space");
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            // The background gets its own Begin/End pair, and that batch is ended before any text
            // call. The sprite batch is then handed to the writer, so the text is drawn after the
            // background.
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);

            spriteBatch.Draw(backgroundTexture, backgroundTexturePosition, Color.White);
            spriteBatch.End();

            // Headings are set to LightCyan and the lines under them to LightGreen. setColor is
            // called once per group rather than once per line.
            textWriter.setColor(Color.LightCyan);
            textWriter.WriteText(400, 100, 2.0f, "Developed by", spriteBatch, 0);
            textWriter.setColor(Color.LightGreen);
            textWriter.WriteText(400, 150, 2.0f, "Jordan Miles", spriteBatch, 0);
            textWriter.WriteText(400, 200, 2.0f, "www.studio.example", spriteBatch, 0);

            textWriter.setColor(Color.LightCyan);
            textWriter.WriteText(400, 300, 2.0f, "Additional Testing", spriteBatch, 0);
            textWriter.setColor(Color.LightGreen);
            textWriter.WriteText(400, 360, 2.0f, "Chris Weller", spriteBatch, 0);
            textWriter.WriteText(400, 410, 2.0f, "testpilot", spriteBatch, 0);

        }
    }
}
