/*
 * Models one passenger in the taxi game. Initialize picks a random tint and a matching pair of
 * plain and hand-raised sprites, loads the four fare-light textures and copies the sprite's pixels
 * for collision checks. Each Update lowers the fare toward a floor and flips a waving pose; the
 * waving speeds up once the fare is low. Draw shows only the fare light above the taxi while the
 * customer rides, and otherwise draws the sprite with its own light. setPosition keeps the
 * collision rectangle and light position in step with the customer's position.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using AvatarWrapper;

namespace AstroTaxi
{
    public class Customer
    {
        Game myGame;

        Texture2D texture;
        Texture2D texture_handUp;

        List<Texture2D> fareLightList;
        Vector2 fareLightPosition;

        Rectangle collisionRectangle;
        private Color[] textureData;

        int spawnPlatformNr;
        int goalPlatformNr;

        public bool sitsInTaxi;
        public bool sitsInFirstTaxi = true;

        bool isHappy;
        double happySince;
        /// <summary>
        /// Fare left to earn. It starts at minimumFare, and reduceMoney never lets it drop below
        /// that floor.
        /// </summary>
        int money;

        /// <summary>
        /// Paired by index with customerGraphics_handUp. Initialize loads both arrays with one
        /// random index, so they must keep the same length and order.
        /// </summary>
        string[] customerGraphics = new string[] {
            "graphics/customer",
            "graphics/customer2",
            "graphics/customer3",
            "graphics/customer4",
            "graphics/customer5",
            "graphics/customer6",
            "graphics/customer7",
            "graphics/customer8"
        };

        string[] customerGraphics_handUp = new string[] {
            "graphics/customer_handUp",
            "graphics/customer2_handUp",
            "graphics/customer3_handUp",
            "graphics/customer4_handUp",
            "graphics/customer5_handUp",
            "graphics/customer6_handUp",
            "graphics/customer7_handUp",
            "graphics/customer8_handUp"
        };

        Color[] customerColors = new Color[] {
            Color.AliceBlue,
            Color.Aquamarine,
            Color.Azure,
            Color.Beige,
            Color.LightGreen,
            Color.GreenYellow,
            Color.Honeydew,
            Color.LavenderBlush,
            Color.RosyBrown,
            Color.Violet,
            Color.Wheat,
            Color.Yellow
        };

        int uniqueID;
        bool debugMode;
        static int minimumFare = 5250;

        /// <summary>
        /// Waving interval in milliseconds. Initialize replaces it with a random value from 400 to
        /// 999. Because handsUpTimer starts at 500, an interval below 500 toggles on the first
        /// Update.
        /// </summary>
        double handsUpTime = 500;
        double handsUpTimer = 500;
        bool handsUp;

        Color customerColor;

        // variables for the avatar
        private Avatar avatar;
        private bool avatarLoaded;

        AvatarGenderNeutralAnimationPreset preset;

        public void Initialize(Game g, int id)
        {
            myGame = g;

            debugMode = false;
            uniqueID = id;

            Random r = new Random();

            customerColor = customerColors[r.Next(customerColors.Length)];

            int ranGfx = r.Next( customerGraphics.Length);

            texture = myGame.Content.Load<Texture2D>(customerGraphics[ranGfx]);
            texture_handUp = myGame.Content.Load<Texture2D>(customerGraphics_handUp[ranGfx]);

            handsUpTime = r.Next(400, 1000);

            // position is still Vector2.Zero here, so the rectangle starts at (0,0) with the
            // sprite's size until setPosition moves it.
            collisionRectangle = new Rectangle((int)position.X, (int)position.Y, texture.Width, texture.Height);

            fareLightList = new List<Texture2D>();
            fareLightList.Add(myGame.Content.Load<Texture2D>("graphics/fareLightGreen"));
            fareLightList.Add(myGame.Content.Load<Texture2D>("graphics/fareLightYellow"));
            fareLightList.Add(myGame.Content.Load<Texture2D>("graphics/fareLightOrange"));
            fareLightList.Add(myGame.Content.Load<Texture2D>("graphics/fareLightRed"));

            // Only the plain sprite's pixels are copied, so per-pixel collision through
            // getTextureData ignores the hand-raised pose.
            textureData = new Color[texture.Width * texture.Height];
            texture.GetData(textureData);

            // test position
            position.X = 100;
            position.Y = 500;

            // Puts the light 20 pixels above the customer. setPosition also shifts it 2 pixels
            // right.
            fareLightPosition = position;
            fareLightPosition.Y -= 20;

            sitsInTaxi = false;

            // -1 marks that no destination platform has been assigned yet.
            goalPlatformNr = -1;
            isHappy = false;
            happySince = 0;
            money = minimumFare;
        }

        public void startNewAvatar()
        {
            preset = AvatarWrapper.AvatarGenderNeutralAnimationPreset.Celebrate;
            avatar.StartAnimation(preset, false);

            avatar.Position = new Vector3(-5, -5, 0);
            avatar.View = Matrix.CreateLookAt(new Vector3(0, 200, 50), Vector3.Zero,
                Vector3.Up);

            avatar.Scale = 5;
            avatar.Rotation.X = 13f;
            avatar.Rotation.Y= 33f;
            avatar.Rotation.Z = -1.4f;

            avatar.Position.X = 50f;
            avatar.Position.Y = 45f;
            avatar.Position.Z = 20f;
        }

        public void setDebugMode(bool d) { debugMode = d; }
        public int getCustomerID() { return uniqueID; }
        public void setMoney(int m) { money = m; }
        /// <summary>
        /// A happy customer's fare is frozen. Otherwise the fare is clamped at the floor, so money
        /// 5300 minus 100 gives 5200 and is raised to 5250.
        /// </summary>
        public void reduceMoney(int amount) {
            if (isHappy)
                return;

            money -= amount;

            if (money < minimumFare)
                money = minimumFare;
        }
        public int getMoney() { return money; }
        public void setHappySince(double input) { happySince = input; }
        public double getHappySince() { return happySince; }
        public void setSitsInTaxi(bool input, bool firstTaxi) {
            sitsInTaxi = input;
            sitsInFirstTaxi = firstTaxi;
        }
        public void setIsHappy(bool input) { isHappy = input;}
        public bool getIsHappy() { return isHappy; }
        public void setSpawnPlatformNr(int nr) { spawnPlatformNr = nr; }
        public int getSpawnPlatformNr() { return spawnPlatformNr; }
        public void setGoalPlatformNr(int nr) { goalPlatformNr = nr; }
        public int getGoalPlatformNr() { return goalPlatformNr; }

        public void setPosition(Vector2 pos)
        {
            position = pos;

            collisionRectangle.X = (int)position.X;
            collisionRectangle.Y = (int)position.Y;

            fareLightPosition.X = position.X + 2;
            fareLightPosition.Y = position.Y - 20;
        }
        public Vector2 getPosition() { return position; }

        public Color[] getTextureData() { return textureData; }

        public Rectangle getCollisionRectangle() { return collisionRectangle; }

        /// <summary>
        /// Maps screen coordinates to avatar X and Z by scaling and offsetting, then pins values
        /// near the edges to fixed bounds. For example, x = 400 gives 400 / 5.98 - 64.5 ≈ 2.38,
        /// while x = 20 is forced to -64.5.
        /// </summary>
        public void calculateAvatarPosition( double x, double y ) {
            // Calculcate position
            double normalizedX = 0, normalizedY = 0;
            double xScaleFactor  = 5.980424684804246;
            double yScaleFactor = 4.375551849308349;

            normalizedX = (x / xScaleFactor) - 64.5;
            normalizedY = (y / yScaleFactor) - 47.7;

            avatar.Position.X = (float)normalizedX;
            avatar.Position.Z = (float)normalizedY;


            // Set to edges

            if (x <= 36)
                avatar.Position.X = -64.5f;

            if (y <= 35)
                avatar.Position.Z = -47.7f;

            if (x >= 757)
                avatar.Position.X = 56.06f;

            if (y >= 481)
                avatar.Position.Z = 54.23f;
        }

        public void Update(GameTime gameTime)
        {
           // The fare drops 0.25 per elapsed millisecond, which is 250 per second. A 16 ms frame
           // removes 4, and a fall from 13000 to the 5250 floor takes 31 seconds.
           reduceMoney((int) (gameTime.ElapsedGameTime.Milliseconds * 0.25f));

            // Below 13000 the waving interval shrinks by 0.025 per millisecond, about 0.4 per 16
            // ms frame, and stops at 250 ms.
            if (money < 13000)
            {
                handsUpTime -= (gameTime.ElapsedGameTime.Milliseconds * 0.025f);

                if (handsUpTime < 250)
                    handsUpTime = 250;
            }

            handsUpTimer += gameTime.ElapsedGameTime.Milliseconds;

            if (handsUpTimer > handsUpTime)
            {
                handsUp = !handsUp;
                // Subtracting the interval instead of resetting to zero carries the overshoot into
                // the next cycle, so toggles stay evenly spaced.
                handsUpTimer -= handsUpTime;
            }
        }

        public void Draw( SpriteBatch spriteBatch, Vector2 taxiPosition )
        {
            // While riding, the light follows the taxi at an offset of (+15, -15), and the early
            // return skips the customer sprite. This overwrites fareLightPosition, so the next
            // setPosition is what restores it beside the customer.
            if (sitsInTaxi)
            {
                fareLightPosition = taxiPosition;
                fareLightPosition.X += 15;
                fareLightPosition.Y -= 15;

                // light
                spriteBatch.Begin(SpriteBlendMode.AlphaBlend);

                // Fare bands, from high to low: above 13000 green, above 10000 yellow, above 7000
                // orange, otherwise red. Both branches of Draw use the same thresholds as the
                // waving check in Update.
                if (money > 13000)
                    spriteBatch.Draw(fareLightList[0], fareLightPosition, Color.White);
                else if (money > 10000)
                    spriteBatch.Draw(fareLightList[1], fareLightPosition, Color.White);
                else if (money > 7000)
                    spriteBatch.Draw(fareLightList[2], fareLightPosition, Color.White);
                else
                    spriteBatch.Draw(fareLightList[3], fareLightPosition, Color.White);

                spriteBatch.End();

                return;
            }

            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);

            // A happy customer always shows the plain sprite and no fare light.
            if (!isHappy)
            {
                if (handsUp)
                    spriteBatch.Draw(texture_handUp, position, customerColor);
                else
                    spriteBatch.Draw(texture, position, customerColor);
            }
            else spriteBatch.Draw(texture, position, customerColor);

            if (!isHappy)
            {
                if (money > 13000)
                    spriteBatch.Draw(fareLightList[0], fareLightPosition, Color.White);
                else if (money > 10000)
                    spriteBatch.Draw(fareLightList[1], fareLightPosition, Color.White);
                else if (money > 7000)
                    spriteBatch.Draw(fareLightList[2], fareLightPosition, Color.White);
                else
                    spriteBatch.Draw(fareLightList[3], fareLightPosition, Color.White);
            }

            spriteBatch.End();
        }

        /// <summary>
        /// Starts at the origin. Initialize moves it to (100, 500) after building the collision
        /// rectangle, and setPosition replaces it later.
        /// </summary>
        Vector2 position = Vector2.Zero;
    }
}
