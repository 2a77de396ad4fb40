/*
 * A moving sprite, such as an asteroid loaded from a content path, that drifts at a constant
 * velocity. It keeps a collision rectangle in step with its position and holds the texture's pixel
 * colours. Initialize must run first, because it stores the game whose content manager loadTexture
 * uses. Update moves the object by speed times elapsed milliseconds and hides it once it leaves a
 * fixed area. While hidden it is neither moved nor drawn, and its collision rectangle is replaced
 * by a 1x1 placeholder; setPosition and setVisible let a caller bring it back.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace AstroTaxi
{
    public class Movable
    {
        Vector2 position = Vector2.Zero;
        Vector2 speed = Vector2.Zero;

        Texture2D texture;
        Game myGame;
        Rectangle collisionRectangle;
        /// <summary>
        /// Pixel colours of the current texture, row by row, width × height entries. The array is
        /// rebuilt whenever a texture is loaded, so it matches the size of the rectangle.
        /// </summary>
        Color[] textureData;

        bool visible = true;

        string graphicsPathString;

        public void Initialize(Game g, string graphicsPath)
        {
			myGame = g;
            graphicsPathString = graphicsPath;
            
            texture = myGame.Content.Load<Texture2D>(graphicsPath);

            // Fixed start at (300, 300), moving 0.1 px/ms on each axis. At a 16.7 ms frame that is
            // about 1.7 pixels right and 1.7 pixels down per frame.
            position.X = 300;
            position.Y = 300;

            speed.X = 0.1f;
            speed.Y = 0.1f;

            // The rectangle has the texture's full size and sits at the position truncated to
            // whole pixels.
            collisionRectangle = new Rectangle((int)position.X, (int)position.Y, texture.Width, texture.Height);

            textureData = new Color[texture.Height * texture.Width];
            texture.GetData(textureData);
		}

        public void setSpeed(Vector2 s)
        {
            speed = s;
        }

        public Vector2 getSpeed()
        {
            return speed;
        }

        public string getGraphicsPath()
        {
            return graphicsPathString;
        }

        /// <summary>
        /// Swaps the texture but keeps position, speed and visibility. The rectangle and pixel data
        /// are rebuilt, so a texture of a different size also changes the collision area.
        /// Initialize must have run, because myGame must be set.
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
        /// Moves both the drawn position and the rectangle to whole-pixel coordinates. Visibility
        /// is not touched, so a hidden object stays hidden until setVisible(true) is called.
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

        /// <summary>
        /// A hidden object reports a tiny rectangle at (1, 1) instead of its real one. An overlap
        /// test against it only hits something that covers that corner pixel.
        /// </summary>
        public Rectangle getCollisionRectangle()
        {
            if (visible)
            {
                return collisionRectangle;
            }
            else
            {
                return new Rectangle(1, 1, 1, 1);
            }
        }

        public Color[] getTextureData()
        {
            return textureData;
        }

        public void setVisible(bool v)
        {
            visible = v;
        }

        public bool getVisible()
        {
            return visible;
        }

        public void Update(GameTime gameTime)
        {
            double deltaTime = gameTime.ElapsedGameTime.TotalMilliseconds;

            if (visible)
            {
                // Speed is in pixels per millisecond. The position keeps its fraction, so slow
                // objects move and both directions go equally fast; the rectangle takes whole
                // pixels.
                position += speed * (float)deltaTime;
                collisionRectangle.X = (int)position.X;
                collisionRectangle.Y = (int)position.Y;
            }

            // The object is hidden when y reaches 540 or more, or when x reaches 0 or less or 700
            // or more; moving up never hides it. From (300, 300) at 0.1 px/ms downward, y reaches
            // 540 after 2400 ms. The test also runs while hidden, but nothing here sets visible
            // back to true.
            if (position.Y >= 540 ||
                position.X <= 0 ||
                position.X >= 700)
            {
                visible = false;
            }


        }

        /// <summary>
        /// Each object opens and closes its own batch, so this must not be called between another
        /// Begin and End on the same SpriteBatch.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch)
        {

            if (visible)
            {
                spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
                spriteBatch.Draw(texture, position, Color.White);

                spriteBatch.End();
            }

        }
    }

}
