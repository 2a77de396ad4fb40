/*
 * Holds one wall sprite: its texture, its draw position, a collision rectangle the size of the
 * texture at that position, and a copy of the texture's pixels. Initialize must run before
 * loadTexture, which reuses the stored Game to swap the image while keeping the current position.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AstroTaxi
{
    public class Border
    {
        Texture2D texture;
        Vector2 position = Vector2.Zero;
        Game myGame;
        Rectangle collisionRectangle;
        Color[] textureData;
        string graphicsPathString;

        public Border()
        {
        }

        public void Initialize(Game g, string graphicsPath)
        {
            myGame = g;
            graphicsPathString = graphicsPath;
            texture = myGame.Content.Load<Texture2D>(graphicsPath);

            position.X = 300;
            position.Y = 300;


            collisionRectangle = new Rectangle((int)position.X, (int)position.Y, texture.Width, texture.Height);
            // The pixels are row-major, so pixel (x, y) is at y * Width + x; in a 64-pixel-wide
            // texture, (3, 2) is index 131.
            textureData = new Color[texture.Height * texture.Width];
            texture.GetData(textureData);
        }

        public String getGraphicsPath()
        {
            return graphicsPathString;
        }

        /// <summary>
        /// Rebuilds the rectangle and pixel copy so both match the new texture's size at the
        /// current position.
        /// </summary>
        public void loadTexture(string graphicsPath)
        {
            graphicsPathString = graphicsPath;
            texture = myGame.Content.Load<Texture2D>(graphicsPath);
            collisionRectangle = new Rectangle((int)position.X, (int)position.Y, texture.Width, texture.Height);
            textureData = new Color[texture.Height * texture.Width];
            texture.GetData(textureData);

        }
        /// <summary>
        /// Moves only the rectangle's corner; its size stays that of the current texture.
        /// </summary>
        public void setPosition(int x, int y)
        {
            position.X = x;
            position.Y = y;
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

        /// <summary>
        /// Returns the stored array itself, so a caller's writes change this border's pixel copy.
        /// </summary>
        public Color[] getTextureData()
        {
            return textureData;
        }
        /// <summary>
        /// Begins and ends its own batch around the single draw.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
            spriteBatch.Draw(texture, position, Color.White);
            spriteBatch.End();
        }


    }

}
