/*
 * Holds one sprite's texture, screen position, pixel colors and bounding rectangle, and draws it
 * with alpha blending. Initialize must run first because it stores the Game whose content manager
 * loadTexture reuses. loadTexture and setPosition keep the rectangle matched to the current
 * texture size and position. Callers read the rectangle and pixel colors through getters.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace AstroTaxi
{
    public class NonCollidable
    {
        Vector2 position = Vector2.Zero;
        Texture2D texture = null;
        Game myGame = null;
        Rectangle collisionRectangle;
        Color[] textureData;
        string graphicsPathString;

        public void Initialize(Game g, string graphicsPath)
        {
            myGame = g;
            graphicsPathString = graphicsPath;
            texture = myGame.Content.Load<Texture2D>(graphicsPath);
            // The starting position is fixed at (300, 300) until setPosition is called.
            position.X = 300;
            position.Y = 300;
            collisionRectangle = new Rectangle((int)position.X, (int)position.Y, texture.Width, texture.Height);
            // The array holds width times height colors, so a 32x16 texture gives 512 entries,
            // which GetData fills.
            textureData = new Color[texture.Height * texture.Width];
            texture.GetData(textureData);
        }

        public string getGraphicsPath()
        {
            return graphicsPathString;
        }

        public void loadTexture(string graphicsPath)
        {
            graphicsPathString = graphicsPath;

            texture = myGame.Content.Load<Texture2D>(graphicsPath);
            // The rectangle is rebuilt from the current position so that it takes the new
            // texture's size.
            collisionRectangle = new Rectangle((int)position.X, (int)position.Y, texture.Width, texture.Height);
            textureData = new Color[texture.Height * texture.Width];
            texture.GetData(textureData);
        }

        public void setPosition(int x, int y)
        {
            position.X = x;
            position.Y = y;
            // Only the corner moves, and width and height stay those of the last loaded texture.
            collisionRectangle.X = x;
            collisionRectangle.Y = y;
        }

        public Vector2 getPosition()
        {
            return position;
        }

        public Rectangle getCollisionRectangle()
        {
            return collisionRectangle;
        }

        public Color[] getTextureData()
        {
            return textureData;
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            // Begin and End wrap this single draw, so each call is its own batch.
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
            spriteBatch.Draw(texture, position, Color.White);
            spriteBatch.End();
        }
    }
}
