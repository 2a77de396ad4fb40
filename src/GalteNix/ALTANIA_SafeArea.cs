/*
 * Draws one overlay texture at the screen origin inside its own Begin/End sprite batch. Initialize
 * loads that texture through the game's content manager and must run before Draw.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

namespace GalteNix
{
    class ALTANIA_SafeArea
    {
        Vector2 safeAreaPos = Vector2.Zero;
        Game myGame;
        Texture2D safeAreaTexture;

        public void Initialize(Game g)
        {
            myGame = g;

            safeAreaTexture = myGame.Content.Load<Texture2D>("graphics/safeArea800_600");
        }
        public void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);

            spriteBatch.Draw(safeAreaTexture, safeAreaPos, Color.White);

            spriteBatch.End();
        }
    }
}
