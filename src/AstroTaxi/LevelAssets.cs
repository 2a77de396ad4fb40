/*
 * Holds one level's objects in five lists by kind plus a HUD object, together with the level's
 * limits, gravity, start position and background. A level is read from or written to a plain-text
 * file in the title location: eight header lines, then four-line records of a type tag, texture
 * path, x and y. Draw renders background, non-collidables, platforms, obstacles, movables, borders
 * and the HUD in that order, calling Update on platforms, obstacles and movables as it goes.
 * Initialize or InitializeNewLevel must run first, since they create the lists every other method
 * uses. A level timer counts time from addTimePassed against the time limit.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Xna.Framework.Content;





namespace AstroTaxi
{
    public class LevelAssets
    {

        /// <summary>
        /// Picks a list in the object methods; ERROR_TOO_HIGH matches no case, so getObjectPosition
        /// returns Vector2.Zero and makeNewObject returns -1 for it, while the change methods do
        /// nothing.
        /// </summary>
        public enum LevelAssetNumerator
        {
            PLATFORM,
            OBSTACLE,
            BORDER,

            MOVABLE,
            NONCOLLIDABLE,
            ERROR_TOO_HIGH
        }
        /// <summary>
        /// .sav files first elements loaded into the xls files seperated by a new line
        /// starting-x
        /// starting-y
        /// landingGearUp-boolean
        /// gravity-float as *100 int
        /// timeLimit (int) (in miliseconds)
        /// moneyLimit (int)
        /// customerLimit (int)
        /// background image path (string)
        /// 
        ///the rest must follow then the type as string, then the texture path (string), then x y pos (float or int);
        ///</summary>
        private static int numberOfFirstElements = 8;


        private Game myGame;
        private bool active;
        private string levelFileName;

        /// <summary>
        /// Every line of the last loaded file, indexed by loadLevel.
        /// </summary>
        private List<string> inputStringList;

        private List<Platform> platformList;
        private List<Obstacle> obstacleList;
        private List<Border> borderList;
        private List<Movable> movableList;
        private List<NonCollidable> nonCollidableList;
        private Obstacle hud;

        private Vector2  backgroundTexturePosition = Vector2.Zero;

        private Vector2 startingPosition = Vector2.Zero;
        private bool landingGearUp = true;

        private Texture2D backgroundTexture;

        /// <summary>
        /// In milliseconds per the file format; increaseTimeLimit can raise it above
        /// standardTimeLimit.
        /// </summary>
        private int timeLimit;
        /// <summary>
        /// Time limit as read from the file; only loadLevel sets it.
        /// </summary>
        private int standardTimeLimit;
        private int timePassed;

        private int moneyLimit;

        private int customerLimit;

        private string backgroundString;

        private bool debug;

        /// <summary>
        /// Stored in hundredths, e.g. 25 means 0.25 through getGravity.
        /// </summary>
        private int gravity;


        /// <summary>
        /// When set, loadLevel swaps the file's HUD texture for the multiplayer one but keeps the
        /// file's position.
        /// </summary>
        private bool multiplayerHud;

        /// <summary>
        /// Prepares empty lists and defaults but does not read the level file; loadLevel or
        /// reloadLevelData fills it.
        /// </summary>
        public void Initialize(Game g,string levelName)
        {
            myGame = g;
            active = false;
            inputStringList = new List<string>();
            platformList = new List<Platform>();
            obstacleList = new List<Obstacle>();
            borderList = new List<Border>();
            movableList = new List<Movable>();
            nonCollidableList = new List<NonCollidable>();
            hud = new Obstacle();

            timeLimit = 60;
            gravity = 25;
            levelFileName = levelName;
            timePassed = 0;
        }

        public void setMultiplayerHud(bool b)
        {
            multiplayerHud = b;
        }

        /// <summary>
        /// Empties the five object lists; the HUD and header values are kept.
        /// </summary>
        public void clear()
        {
            platformList.Clear();
            obstacleList.Clear();
            borderList.Clear();
            movableList.Clear();
            nonCollidableList.Clear();
        }

        /// <summary>
        /// Clears first because loadLevel itself only clears the platform list, so the other kinds
        /// would otherwise be doubled on a reload.
        /// </summary>
        public void reloadLevelData()
        {
            clear();
            loadLevel(levelFileName);
        }

        public void setDebugMode(bool d)
        {
            debug = d;

            // Only platforms receive the flag; objects created afterwards don't get it until this
            // is called again.
            for (int i = 0; i < platformList.Count; i++)
            {
                platformList[i].setDebugMode(debug);
            }
        }

        public void setGravity(float g)
        {
            // Anything below a hundredth is cut off, e.g. 0.257 becomes 25 and reads back as 0.25.
            gravity = (int)(g * 100);
        }
        
        public float getGravity()
        {
            return gravity * 0.01f;
        }


        /// <summary>
        /// Sets up a blank level with fixed defaults: HUD at (0, 530), 60000 ms, money limit 32,
        /// three customers, start at (350, 350) and gravity 0.20. standardTimeLimit is left as it
        /// was.
        /// </summary>
        public void InitializeNewLevel(Game g, string backgroundTexture, string hudTexture)
        {
            myGame = g;
            active = false;
            inputStringList = new List<string>();
            platformList = new List<Platform>();
            obstacleList = new List<Obstacle>();
            borderList = new List<Border>();
            movableList = new List<Movable>();
            nonCollidableList = new List<NonCollidable>();
            hud = new Obstacle();
            hud.Initialize(myGame, hudTexture);
            loadBackground(backgroundTexture);
            hud.setPosition(0, 530);
            timeLimit = 60000;
            moneyLimit = 32;
            customerLimit = 3;
            timePassed = 0;
            startingPosition.X = 350;
            startingPosition.Y = 350;
            gravity = 20;


        }

        public void loadBackground(string textureName)
        {
            backgroundTexture = myGame.Content.Load<Texture2D>(textureName);
            backgroundString = textureName;
        }

        public void saveLevel()
        {
            saveLevel(levelFileName);
        }

        public bool getLandingGearUp()
        {
            return landingGearUp;
        }

        public void setLandingGearUp(bool lg)
        {
            landingGearUp = lg;
        }

        public void setStartingPosition(Vector2 pos)
        {
            startingPosition = pos;
        }

        /// <summary>
        /// The name also becomes the one used by saveLevel() and reloadLevelData. Header lines are
        /// written in the order loadLevel reads them at indexes 0 to 7.
        /// </summary>
        public void saveLevel(string levelName)
        {
            levelFileName = levelName;
            string filename = System.IO.Path.Combine(StorageContainer.TitleLocation, levelName);

            StreamWriter file = new StreamWriter(filename);
            
            file.WriteLine(startingPosition.X);
            file.WriteLine(startingPosition.Y);
            file.WriteLine(landingGearUp);
            file.WriteLine(gravity);
            file.WriteLine(timeLimit);
            file.WriteLine(moneyLimit);
            file.WriteLine(customerLimit);
            file.WriteLine(backgroundString);

            // The HUD record comes first; every record is exactly four lines so loadLevel can step
            // through them by four.
            file.WriteLine("HUD");
            file.WriteLine(hud.getGraphicsPath());
            file.WriteLine(hud.getPosition().X);
            file.WriteLine(hud.getPosition().Y);

            for (int i = 0; i < platformList.Count; i++)
            {
                file.WriteLine("PLATFORM");
                file.WriteLine(platformList[i].getGraphicsPath());
                file.WriteLine(platformList[i].getPosition().X);
                file.WriteLine(platformList[i].getPosition().Y);
            }

            for (int i = 0; i < obstacleList.Count; i++)
            {
                file.WriteLine("OBSTACLE");
                file.WriteLine(obstacleList[i].getGraphicsPath());
                file.WriteLine(obstacleList[i].getPosition().X);  
                file.WriteLine(obstacleList[i].getPosition().Y);
            }

            for (int i = 0; i < borderList.Count; i++)
            {
                file.WriteLine("BORDER");
                file.WriteLine(borderList[i].getGraphicsPath());
                file.WriteLine(borderList[i].getPosition().X);
                file.WriteLine(borderList[i].getPosition().Y);
            }

            for (int i = 0; i < movableList.Count; i++)
            {
                file.WriteLine("MOVABLE");
                file.WriteLine(movableList[i].getGraphicsPath());
                file.WriteLine(movableList[i].getPosition().X);
                file.WriteLine(movableList[i].getPosition().Y);
            }

            for (int i = 0; i < nonCollidableList.Count; i++)
            {
                // The hyphenated tag must match the string loadLevel compares against.
                file.WriteLine("NON-COLLIDABLE");
                file.WriteLine(nonCollidableList[i].getGraphicsPath());
                file.WriteLine(nonCollidableList[i].getPosition().X);
                file.WriteLine(nonCollidableList[i].getPosition().Y);
            }


            file.Close();
            
        }

        public void loadLevel(string levelName)
        {
            levelFileName = levelName;
            


            // Only these two lists are cleared here; reloadLevelData clears the rest beforehand.
            inputStringList.Clear();
            platformList.Clear();

            string filename = System.IO.Path.Combine(StorageContainer.TitleLocation, levelName);


            // Every line is read before parsing, so a missing file throws before anything but
            // levelFileName and the two cleared lists has changed.
            StreamReader file = new StreamReader(filename);

            while (!file.EndOfStream)
            {
                inputStringList.Add(file.ReadLine());
            }

            file.Close();

            // Header values must be integer text (Int16 range for positions) or boolean text,
            // otherwise Convert throws.
            startingPosition.X = Convert.ToInt16(inputStringList[0]);
            startingPosition.Y = Convert.ToInt16(inputStringList[1]);
            landingGearUp = Convert.ToBoolean(inputStringList[2]);
            gravity = Convert.ToInt32(inputStringList[3]);

            timeLimit = Convert.ToInt32(inputStringList[4]);
            // Kept so increaseTimeLimit always adds to the file's value.
            standardTimeLimit = timeLimit;
            moneyLimit = Convert.ToInt32(inputStringList[5]);
            customerLimit = Convert.ToInt32(inputStringList[6]);
            backgroundTexture = myGame.Content.Load<Texture2D>(inputStringList[7]);
            backgroundString = inputStringList[7];


            // Records start after the eight header lines and take four lines each: tag, texture
            // path, x, y. Example: a HUD and two platforms give 20 lines, read at 8 (HUD), 12
            // (platform 0) and 16 (platform 1). Unknown tags are skipped; a final record shorter
            // than four lines makes the index run past the list and throw.
            for (int i = numberOfFirstElements; i < inputStringList.Count; i += 4)
            {
                if (inputStringList[i].Equals("PLATFORM"))
                {
                    platformList.Add(new Platform());
                    platformList[platformList.Count - 1].Initialize(myGame,inputStringList[i + 1]);
                    platformList[platformList.Count - 1].setPosition(Convert.ToInt16(inputStringList[i + 2]), Convert.ToInt16(inputStringList[i + 3]));
                    // Platforms are numbered by their index in the list.
                    platformList[platformList.Count - 1].setPlatformNr(platformList.Count - 1);
                }

                if (inputStringList[i].Equals("OBSTACLE"))
                {
                    obstacleList.Add(new Obstacle());
                    obstacleList[obstacleList.Count - 1].Initialize(myGame, inputStringList[i + 1]);
                    obstacleList[obstacleList.Count - 1].setPosition(Convert.ToInt16(inputStringList[i + 2]), Convert.ToInt16(inputStringList[i + 3]));
                }

                if (inputStringList[i].Equals("BORDER"))
                {
                    borderList.Add(new Border());
                    borderList[borderList.Count - 1].Initialize(myGame, inputStringList[i + 1]);
                    borderList[borderList.Count - 1].setPosition(Convert.ToInt16(inputStringList[i + 2]), Convert.ToInt16(inputStringList[i + 3]));
                }

                if (inputStringList[i].Equals("MOVABLE"))
                {
                    movableList.Add(new Movable());
                    movableList[movableList.Count - 1].Initialize(myGame, inputStringList[i + 1]);
                    movableList[movableList.Count - 1].setPosition(Convert.ToInt16(inputStringList[i + 2]), Convert.ToInt16(inputStringList[i + 3]));
                }

                if (inputStringList[i].Equals("NON-COLLIDABLE"))
                {
                    nonCollidableList.Add(new NonCollidable());
                    nonCollidableList[nonCollidableList.Count - 1].Initialize(myGame, inputStringList[i + 1]);
                    nonCollidableList[nonCollidableList.Count - 1].setPosition(Convert.ToInt16(inputStringList[i + 2]), Convert.ToInt16(inputStringList[i + 3]));
                }

                if (inputStringList[i].Equals("HUD"))
                {
                    if (!multiplayerHud)
                    {
                        hud.Initialize(myGame, inputStringList[i + 1]);
                    }
                    else
                    {
                        // In multiplayer this texture always replaces the file's path.
                        hud.Initialize(myGame, "graphics/hud_multi");
                    }
                    hud.setPosition(Convert.ToInt16(inputStringList[i + 2]), Convert.ToInt16(inputStringList[i + 3]));
                }
            }
        }

        public void addTimePassed(int miliseconds)
        {
            // Adds up without a cap, so getTimeRemaining can go negative, e.g. limit 60000 with
            // 61000 passed gives -1000.
            timePassed += miliseconds;
        }

        public int getTimeRemaining()
        {
            return timeLimit - timePassed;
        }

        public void setLevelTimeRemainingToZero()
        {
            // Makes getTimeRemaining return exactly 0.
            timePassed = timeLimit;
        }

        public int getTimeLimit()
        {
            return timeLimit;
        }
        
        public int getStandardLimit()
        {
            return standardTimeLimit;
        }

        public int getMoneyLimit()
        {
            return moneyLimit;
        }
        public void increaseTimeLimit(int nr)
        {
            // Built from standardTimeLimit, not the current limit, so calls don't stack: with
            // 60000, increaseTimeLimit(5000) twice still gives 65000.
            timeLimit = standardTimeLimit + nr;
        }

        public int getCustomerLimit()
        {
            return customerLimit;
        }

        public Vector2 getStartingPosition()
        {
            return startingPosition;
        }

        public void setActive(bool a)
        {
            active = a;
        }

        public bool getActive()
        {
            return active;
        }

        /// <summary>
        /// Returns the live list, so changes made by the caller alter the level and what saveLevel
        /// writes.
        /// </summary>
        public List<Platform> getPlatformList()
        {
            return platformList;
        }

        public List<Obstacle> getObstacleList()
        {
            return obstacleList;
        }

        public List<Border> getBorderList()
        {
            return borderList; 
        }

        public List<Movable> getMovableList()
        {
            return movableList;
        }

        public List<NonCollidable> getNonCollidableList()
        {
            return nonCollidableList;
        }

        /// <summary>
        /// An index at or beyond the list's count, or a kind with no case, gives Vector2.Zero
        /// instead of throwing.
        /// </summary>
        public Vector2 getObjectPosition(LevelAssetNumerator objectType, int objectNr)
        {
            switch (objectType)
            {
                case LevelAssetNumerator.PLATFORM:  if (platformList.Count > objectNr)
                                                    {
                                                        return platformList[objectNr].getPosition();
                                                    }
                                                    break;
                case LevelAssetNumerator.OBSTACLE:  if (obstacleList.Count > objectNr)
                                                    {
                                                        return obstacleList[objectNr].getPosition();
                                                    }
                                                    break;
                case LevelAssetNumerator.BORDER:    if (borderList.Count > objectNr)
                                                    {
                                                        return borderList[objectNr].getPosition();
                                                    }
                                                    break;
                case LevelAssetNumerator.MOVABLE:   if (movableList.Count > objectNr)
                                                    {
                                                        return movableList[objectNr].getPosition();
                                                    }
                                                    break;
                case LevelAssetNumerator.NONCOLLIDABLE:     if (nonCollidableList.Count > objectNr)
                                                            {
                                                                return nonCollidableList[objectNr].getPosition();
                                                            }
                                                            break;

            }
            return Vector2.Zero;
        }

        /// <summary>
        /// No range check here; an index outside the list makes the indexer throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public void changeObjectPosition(LevelAssetNumerator objectType, int objectNr, int x, int y)
        {
            switch (objectType)
            {
                case LevelAssetNumerator.PLATFORM: platformList[objectNr].setPosition(x, y);
                                                   break;
                case LevelAssetNumerator.OBSTACLE: obstacleList[objectNr].setPosition(x, y);
                                                   break;
                case LevelAssetNumerator.BORDER: borderList[objectNr].setPosition(x, y);
                                                 break;
                case LevelAssetNumerator.MOVABLE: movableList[objectNr].setPosition(x, y);
                                                  break;
                case LevelAssetNumerator.NONCOLLIDABLE: nonCollidableList[objectNr].setPosition(x, y);
                                                        break;
            }
        }

        public void changeObjectTexture(LevelAssetNumerator objectType, int objectNr, string texturePath)
        {
            switch (objectType)
            {
                case LevelAssetNumerator.PLATFORM: platformList[objectNr].loadTexture(texturePath);
                                                   break;
                case LevelAssetNumerator.OBSTACLE: obstacleList[objectNr].loadTexture(texturePath);
                                                   break;
                case LevelAssetNumerator.BORDER: borderList[objectNr].loadTexture(texturePath);
                                                 break;
                case LevelAssetNumerator.MOVABLE: movableList[objectNr].loadTexture(texturePath);
                                                  break;
                case LevelAssetNumerator.NONCOLLIDABLE: nonCollidableList[objectNr].loadTexture(texturePath);
                                                        break;
            }
        }

        /// <summary>
        /// Appends an object using the first texture name from AssetNames and returns its index for
        /// use with the change methods; a kind with no case gives -1.
        /// </summary>
        public int makeNewObject(LevelAssetNumerator objectType)
        {
            switch (objectType)
            {
                case LevelAssetNumerator.PLATFORM:  platformList.Add(new Platform());
                                                    platformList[platformList.Count - 1].Initialize(myGame, new AssetNames().getFirstPlatformName());
                                                    return (platformList.Count - 1);
                case LevelAssetNumerator.OBSTACLE:  obstacleList.Add(new Obstacle());
                                                    obstacleList[obstacleList.Count - 1].Initialize(myGame, new AssetNames().getFirstObstacleName());
                                                    return (obstacleList.Count - 1);
                case LevelAssetNumerator.BORDER:    borderList.Add(new Border());
                                                    borderList[borderList.Count - 1].Initialize(myGame, new AssetNames().getFirstBorderName());
                                                    return (borderList.Count - 1);
                case LevelAssetNumerator.MOVABLE:   movableList.Add(new Movable());
                                                    movableList[movableList.Count - 1].Initialize(myGame, new AssetNames().getFirstMovableName());
                                                    return (movableList.Count - 1);
                case LevelAssetNumerator.NONCOLLIDABLE: nonCollidableList.Add(new NonCollidable());
                                                        nonCollidableList[nonCollidableList.Count - 1].Initialize(myGame, new AssetNames().getFirstNonCollidableName());
                                                        return (nonCollidableList.Count - 1);

            }
            return -1;
        }


        public void Draw(SpriteBatch spriteBatch, GameTime gameTime)
        {

            // Nothing is drawn until a background has been loaded by loadLevel, loadBackground or
            // InitializeNewLevel.
            if (backgroundTexture == null)
            {
                return;
            }

            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
            spriteBatch.Draw(backgroundTexture, backgroundTexturePosition, Color.White);
            spriteBatch.End();

            // Drawn back to front, so non-collidables are at the bottom and borders and then the
            // HUD end up on top.
            for (int i = 0; i < nonCollidableList.Count; i++)
            {
                nonCollidableList[i].Draw(spriteBatch);
            }

            for (int i = 0; i < platformList.Count; i++)
            {

                    // Platforms, obstacles and movables are updated here, so they only advance
                    // while the level is being drawn.
                    platformList[i].Update(gameTime);
                    platformList[i].Draw(spriteBatch);
            }

            for (int i = 0; i < obstacleList.Count; i++)
            {
                obstacleList[i].Update(gameTime);
                obstacleList[i].Draw(spriteBatch);
            }
            for (int i = 0; i < movableList.Count; i++)
            {
                movableList[i].Update(gameTime);
                movableList[i].Draw(spriteBatch);
            }

            for (int i = 0; i < borderList.Count; i++)
            {
                borderList[i].Draw(spriteBatch);
            }

            hud.Draw(spriteBatch);
            
        }

        public Obstacle getHud()
        {
            return hud;
        }

        /// <summary>
        /// Restarts the timer only; objects and limits stay as they are.
        /// </summary>
        public void reset()
        {
            timePassed = 0;
        }
    }
}
