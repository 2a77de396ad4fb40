/*
 * Draws a piece of scenery loaded from a content path and keeps its screen bounds and pixel colors
 * for collision checks. Initialize must run first, because it creates the lists that every other
 * method reads. It also compares the path with fixed tables. A match with an elevator house loads
 * eleven frames, which Update steps up and down. A match with an advertising table loads six
 * pictures, which Update swaps at random intervals. setPosition moves the bounds and places the
 * picture inside its table, and Draw stacks the picture, the main texture and the elevator frame
 * in that order.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace AstroTaxi
{
    /// <summary>
    /// A static scenery object with optional elevator animation and advertising pictures.
    /// </summary>
    public class Obstacle
    {
        // houses, where elevator textures could be loaded
        private string[] elevatorHouses = { "graphics/house_platform21", 
                                            "graphics/house_platform22", 
                                            "graphics/house_platform23" };

        // the frames of the elevator animation
        private string[] elevatorStateNames = { "graphics/house_platform21_elevator_0", 
                                                "graphics/house_platform21_elevator_1",
                                                "graphics/house_platform21_elevator_2",
                                                "graphics/house_platform21_elevator_3",
                                                "graphics/house_platform21_elevator_4",
                                                "graphics/house_platform21_elevator_5",
                                                "graphics/house_platform21_elevator_6",
                                                "graphics/house_platform21_elevator_7",
                                                "graphics/house_platform21_elevator_8",
                                                "graphics/house_platform21_elevator_9",
                                                "graphics/house_platform21_elevator_10" };

        /// <summary>
        /// Main texture, replaced by loadTexture; its width and height size both collisionRectangle
        /// and textureData.
        /// </summary>
        private Texture2D texture;
        private Vector2 position = Vector2.Zero;
        private Game myGame;
        /// <summary>
        /// Bounds with the top-left at position and the texture's size; setPosition and loadTexture
        /// keep it in step with the object.
        /// </summary>
        private Rectangle collisionRectangle;
        /// <summary>
        /// Row-major pixel colors of texture with Width*Height entries, refilled whenever the
        /// texture changes and handed out by getTextureData.
        /// </summary>
        private Color[] textureData;
        /// <summary>
        /// Content path of the current texture; Initialize and setPosition compare it with the path
        /// tables to decide which extras apply.
        /// </summary>
        private string graphicsPathString;

        // some variables for the elevator
        private List<Texture2D> elevatorTextures;
        /// <summary>
        /// Milliseconds each elevator frame stays on screen.
        /// </summary>
        private double elevatorChangeTime = 300;
        /// <summary>
        /// Milliseconds collected since the last elevator frame change.
        /// </summary>
        private double elevatorChangeTimer = 0;
        /// <summary>
        /// Index into elevatorTextures, held between 0 and elevatorMax by Update.
        /// </summary>
        private int elevatorActualFloor = 0;
        /// <summary>
        /// Last valid frame index; the eleven frame names (_0 to _10) make 10 the highest index
        /// Draw can use without going out of range.
        /// </summary>
        private int elevatorMax = 10;
        /// <summary>
        /// True while the frame index rises, false while it falls.
        /// </summary>
        private bool elevatorUpDown = true;

        // potential tables for the advertising pictures
        private string[] advertisingTables5870 = { "graphics/AdvertisingTables/advertising_space" };
        /// <summary>
        /// Each tables list pairs with the content list that has the same number suffix; Initialize
        /// loads that content list when the path matches one of its tables.
        /// </summary>
        private string[] advertisingTables5851 = { "graphics/AdvertisingTables/advertising_space3",
                                                    "graphics/AdvertisingTables/advertising_space6" };
        private string[] advertisingTables4962 = { "graphics/AdvertisingTables/advertising_space4",
                                                    "graphics/AdvertisingTables/advertising_space8" };
        private string[] advertisingTables7058 = { "graphics/AdvertisingTables/advertising_space2",
                                                    "graphics/AdvertisingTables/advertising_space5",
                                                    "graphics/AdvertisingTables/advertising_space7",
                                                    "graphics/AdvertisingTables/advertising_space9" };

        // all available advertising pictures
        private string[] advertisingContent5870 = { "graphics/AdvertisingTables/Asphalt5870", 
                                                    "graphics/AdvertisingTables/Astro5870",
                                                    "graphics/AdvertisingTables/Calendar5870",
                                                    "graphics/AdvertisingTables/FastEnough5870",
                                                    "graphics/AdvertisingTables/Soccer5870",
                                                    "graphics/AdvertisingTables/XMAS5870" };
        /// <summary>
        /// Each content list has six entries, so a matched table always gets six textures and
        /// actualAdvertisingPic runs from 0 to 5.
        /// </summary>
        private string[] advertisingContent5851 = { "graphics/AdvertisingTables/Asphalt5851", 
                                                    "graphics/AdvertisingTables/Astro5851",
                                                    "graphics/AdvertisingTables/Calendar5851",
                                                    "graphics/AdvertisingTables/FastEnough5851",
                                                    "graphics/AdvertisingTables/Soccer5851",
                                                    "graphics/AdvertisingTables/XMAS5851" };
        private string[] advertisingContent4962 = { "graphics/AdvertisingTables/Asphalt4962", 
                                                    "graphics/AdvertisingTables/Astro4962",
                                                    "graphics/AdvertisingTables/Calendar4962",
                                                    "graphics/AdvertisingTables/FastEnough4962",
                                                    "graphics/AdvertisingTables/Soccer4962",
                                                    "graphics/AdvertisingTables/XMAS4962" };
        private string[] advertisingContent7058 = { "graphics/AdvertisingTables/Asphalt7058", 
                                                    "graphics/AdvertisingTables/Astro7058",
                                                    "graphics/AdvertisingTables/Calendar7058",
                                                    "graphics/AdvertisingTables/FastEnough7058",
                                                    "graphics/AdvertisingTables/Soccer7058",
                                                    "graphics/AdvertisingTables/XMAS7058" };

        // some variables for the advertising pictures
        private double advertisingChangeTime = 7500;
        /// <summary>
        /// Milliseconds collected since the last picture change.
        /// </summary>
        private double advertisingChangeTimer = 0;
        /// <summary>
        /// Index into advertisingContentTextures of the picture currently drawn.
        /// </summary>
        private int actualAdvertisingPic = 0;
        /// <summary>
        /// Stays empty unless the path matched an advertising table.
        /// </summary>
        private List<Texture2D> advertisingContentTextures;
        /// <summary>
        /// Top-left of the advertising picture, set by setPosition from the table's offset; stays
        /// at zero until then.
        /// </summary>
        private Vector2 advertisingContentPos = Vector2.Zero;
        /// <summary>
        /// Created only in the advertising branches of Initialize; Update reads it only when
        /// advertisingContentTextures is non-empty, which happens only in those same branches.
        /// </summary>
        System.Random random;

        /// <summary>
        /// Initialize everything we need for the object.
        /// </summary>
        /// <param name="g"></param>
        /// <param name="graphicsPath"></param>
        public void Initialize(Game g, string graphicsPath)
        {
            // store our game instance and graphics path alias
            myGame = g;
            // Stored before the table loops below, because they compare against it.
            graphicsPathString = graphicsPath;
            
            // load the texture
            texture = myGame.Content.Load<Texture2D>(graphicsPath);
            // Default spot until setPosition is called.
            position.X = 300;
            position.Y = 300;

            // Uses the texture's own size, so the bounds match the drawn image exactly.
            collisionRectangle = new Rectangle((int)position.X, (int)position.Y, texture.Width, texture.Height);

            // init the texture data
            textureData = new Color[texture.Height * texture.Width];
            // GetData needs the array length to equal Width*Height, which the allocation above
            // gives.
            texture.GetData<Color>(textureData);

            // Created even when no frames load, so the Count checks in setPosition, Update and
            // Draw work; calling those before Initialize would hit a null list.
            elevatorTextures = new List<Texture2D>();

            for (int i = 0; i < elevatorHouses.Length; i++)
            {
                // string.Equals is an exact, case-sensitive match, so only these exact paths get
                // an elevator.
                if (elevatorHouses[i].Equals(graphicsPathString))
                {
                    // All three houses share the same frame set, loaded in order so list index
                    // equals frame number.
                    for (int j = 0; j < elevatorStateNames.Length; j++)
                    {
                        // load each elevator frame for the animation
                        elevatorTextures.Add(myGame.Content.Load<Texture2D>(elevatorStateNames[j]));
                    }

                    // Stops at the first match.
                    break;
                }
            }

            // init the advertising content variables
            advertisingContentTextures = new List<Texture2D>();

            // The four table lists share no path, and none holds an elevator house path, so at
            // most one of these loops loads content and no object gets both an elevator and
            // pictures.
            for (int i = 0; i < advertisingTables5870.Length; i++)
            {
                if (advertisingTables5870[i].Equals(graphicsPathString))
                {
                    random = new System.Random();
                    // Upper bound is exclusive, giving an interval of 5000 to 9999 ms that
                    // replaces the 7500 default.
                    advertisingChangeTime = random.Next(5000, 10000);

                    for (int j = 0; j < advertisingContent5870.Length; j++ )
                    {
                        // load every advertising picture
                        advertisingContentTextures.Add(myGame.Content.Load<Texture2D>(advertisingContent5870[j]));
                    }

                    // store actual advertising picture randomly
                    actualAdvertisingPic = random.Next(advertisingContentTextures.Count);

                    break;
                }
            }

            // Same steps as above for the next group of tables.
            for (int i = 0; i < advertisingTables5851.Length; i++)
            {
                if (advertisingTables5851[i].Equals(graphicsPathString))
                {
                    random = new System.Random();
                    advertisingChangeTime = random.Next(5000, 10000);

                    for (int j = 0; j < advertisingContent5851.Length; j++)
                    {
                        // load every advertising picture
                        advertisingContentTextures.Add(myGame.Content.Load<Texture2D>(advertisingContent5851[j]));
                    }

                    // Next(6) returns 0 to 5, so the starting picture is any of the six.
                    actualAdvertisingPic = random.Next(advertisingContentTextures.Count);

                    break;
                }
            }

            for (int i = 0; i < advertisingTables4962.Length; i++)
            {
                if (advertisingTables4962[i].Equals(graphicsPathString))
                {
                    random = new System.Random();
                    advertisingChangeTime = random.Next(5000, 10000);

                    for (int j = 0; j < advertisingContent4962.Length; j++)
                    {
                        // load every advertising picture
                        advertisingContentTextures.Add(myGame.Content.Load<Texture2D>(advertisingContent4962[j]));
                    }

                    actualAdvertisingPic = random.Next(advertisingContentTextures.Count);

                    break;
                }
            }

            for (int i = 0; i < advertisingTables7058.Length; i++)
            {
                if (advertisingTables7058[i].Equals(graphicsPathString))
                {
                    random = new System.Random();
                    advertisingChangeTime = random.Next(5000, 10000);

                    for (int j = 0; j < advertisingContent7058.Length; j++)
                    {
                        // load every advertising picture
                        advertisingContentTextures.Add(myGame.Content.Load<Texture2D>(advertisingContent7058[j]));
                    }

                    actualAdvertisingPic = random.Next(advertisingContentTextures.Count);

                    break;
                }
            }
        }

        /// <summary>
        /// Return the alias for current graphics path.
        /// </summary>
        /// <returns>alias</returns>
        public string getGraphicsPath()
        {
            return graphicsPathString;
        }

        /// <summary>
        /// Load another texture and store new graphics path.
        /// </summary>
        /// <param name="graphicsPath"></param>
        public void loadTexture(string graphicsPath)
        {
            // Keeps the current position; the elevator frames and advertising pictures loaded by
            // Initialize are left as they were.
            graphicsPathString = graphicsPath;
            texture = myGame.Content.Load<Texture2D>(graphicsPath);

            // Rebuilt because the new texture may have a different size; Initialize must have run
            // so myGame is set.
            collisionRectangle = new Rectangle((int)position.X, (int)position.Y, texture.Width, texture.Height);

            textureData = new Color[texture.Height * texture.Width];
            texture.GetData<Color>(textureData);
        }

        /// <summary>
        /// Set position of the object.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public void setPosition(int x, int y)
        {
            position.X = x;
            position.Y = y;
            // Only the corner moves; the width and height from the texture stay.
            collisionRectangle.X = x;
            collisionRectangle.Y = y;

            // Objects without pictures skip the offset step entirely.
            if (advertisingContentTextures.Count > 0)
            {
                
                // Each branch sets the picture's offset from the table's top-left, and every path
                // in the four tables lists has a branch. For example, advertising_space3 at (100,
                // 50) puts the picture at (108, 56). loadTexture changes graphicsPathString but
                // not the picture list, so after it these checks use the new path.
                if (graphicsPathString.Equals("graphics/AdvertisingTables/advertising_space") ||
                    graphicsPathString.Equals("graphics/AdvertisingTables/advertising_space2") ||
                    graphicsPathString.Equals("graphics/AdvertisingTables/advertising_space9"))
                {
                    // every advertising table, which has real advertising pictures, needs its correct position
                    advertisingContentPos.X = x + 2;
                    advertisingContentPos.Y = y + 2;
                }

                if (graphicsPathString.Equals("graphics/AdvertisingTables/advertising_space3"))
                {
                    // every advertising table, which has real advertising pictures, needs its correct position
                    advertisingContentPos.X = x + 8;
                    advertisingContentPos.Y = y + 6;
                }

                if (graphicsPathString.Equals("graphics/AdvertisingTables/advertising_space4"))
                {
                    // every advertising table, which has real advertising pictures, needs its correct position
                    advertisingContentPos.X = x + 22;
                    advertisingContentPos.Y = y + 6;
                }

                if (graphicsPathString.Equals("graphics/AdvertisingTables/advertising_space5"))
                {
                    // every advertising table, which has real advertising pictures, needs its correct position
                    advertisingContentPos.X = x + 2;
                    advertisingContentPos.Y = y + 20;
                }

                if (graphicsPathString.Equals("graphics/AdvertisingTables/advertising_space6"))
                {
                    // every advertising table, which has real advertising pictures, needs its correct position
                    advertisingContentPos.X = x + 8;
                    advertisingContentPos.Y = y + 24;
                }

                if (graphicsPathString.Equals("graphics/AdvertisingTables/advertising_space7"))
                {
                    // every advertising table, which has real advertising pictures, needs its correct position
                    advertisingContentPos.X = x + 20;
                    advertisingContentPos.Y = y + 2;
                }

                if (graphicsPathString.Equals("graphics/AdvertisingTables/advertising_space8"))
                {
                    // every advertising table, which has real advertising pictures, needs its correct position
                    advertisingContentPos.X = x + 7;
                    advertisingContentPos.Y = y + 6;
                }
            }
        }

        /// <summary>
        /// Return the position of the object which is stored in a Vector2.
        /// </summary>
        /// <returns>object position</returns>
        public Vector2 getPosition()
        {
            // Vector2 is a struct, so the caller gets a copy.
            return position;
        }

        /// <summary>
        /// Return the collision rectangle of the object which is stored in a Rectangle.
        /// </summary>
        /// <returns>collision rectangle</returns>
        public Rectangle getCollisionRectangle()
        {
            // Rectangle is a struct, so changing the returned value does not move the object.
            return collisionRectangle;
        }

        /// <summary>
        /// Return the texture data of the object which is stored in a Color[].
        /// </summary>
        /// <returns>object texture data</returns>
        public Color[] getTextureData()
        {
            // Returns the array itself, so writes by the caller change the stored pixel data.
            return textureData;
        }

        /// <summary>
        /// Updates the object.
        /// </summary>
        /// <param name="gameTime">game time</param>
        public void Update(GameTime gameTime)
        {
            if (elevatorTextures.Count > 0)
            {
                // TimeSpan.Milliseconds is only the millisecond part (0 to 999) of the elapsed
                // time, which equals the full elapsed time for frames shorter than a second.
                elevatorChangeTimer += gameTime.ElapsedGameTime.Milliseconds;

                if (elevatorChangeTimer >= elevatorChangeTime)
                {
                    // Subtracting instead of zeroing keeps the extra time. For example, 317 ms
                    // against 300 leaves 17, so frame changes don't drift later over time.
                    elevatorChangeTimer -= elevatorChangeTime;

                    if (elevatorUpDown)
                    {
                        elevatorActualFloor++;

                        // Going up from 10 gives 11, which flips direction and clamps back to 10,
                        // so the end frame shows for two intervals. The sequence runs 0 to 10, 10,
                        // 9 down to 0, 0, 1 and so on.
                        if (elevatorActualFloor > elevatorMax)
                        {
                            elevatorUpDown = !elevatorUpDown;
                            elevatorActualFloor = elevatorMax;
                        }
                    }
                    else
                    {
                        elevatorActualFloor--;

                        // Mirror of the top end: index -1 flips direction back up and clamps to 0.
                        if (elevatorActualFloor < 0)
                        {
                            elevatorUpDown = !elevatorUpDown;
                            elevatorActualFloor = 0;
                        }
                    }
                }
            }

            if (advertisingContentTextures.Count > 0)
            {
                advertisingChangeTimer += gameTime.ElapsedGameTime.Milliseconds;

                if (advertisingChangeTimer >= advertisingChangeTime)
                {
                    advertisingChangeTimer -= advertisingChangeTime;

                    // Picks among all pictures, so the same one can be chosen again.
                    actualAdvertisingPic = random.Next(advertisingContentTextures.Count);

                    // Each shown picture gets a new 5000 to 9999 ms interval.
                    advertisingChangeTime = random.Next(5000, 10000);
                }
            }
        }

        /// <summary>
        /// Draws the object.
        /// </summary>
        /// <param name="spriteBatch">sprite batch</param>
        public void Draw(SpriteBatch spriteBatch)
        {
            // Each object opens and closes its own batch with alpha blending, so this must not be
            // called inside another Begin/End pair.
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);

            if (advertisingContentTextures.Count > 0)
            {
                // draw the advertising picture at first if exists
                spriteBatch.Draw(advertisingContentTextures[actualAdvertisingPic], advertisingContentPos, Color.White);
            }

            // Drawn between the two extras so it covers the picture but lies under the elevator.
            spriteBatch.Draw(texture, position, Color.White);

            if (elevatorTextures.Count > 0)
            {
                // draw the elevator texture later if exists
                spriteBatch.Draw(elevatorTextures[elevatorActualFloor], position, Color.White);
            }

            // Sends the three draws queued since Begin.
            spriteBatch.End();
        }
    }
}
