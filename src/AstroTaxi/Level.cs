using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;

namespace AstroTaxi
{
    public class Level
    {
        private const int numberOfTrialLevels = 2;

        private Game myGame;

        private int nrOfPlayedLevels = 1;
        private int startingLevel = 1;

        private int showHelpTime = 90000;
        private int wreckingTimer = 85000;

        private double newLevelTimer = 2500;

        private string playerName = "Player";

        private int[] limitPositionX = new int[] { 275, 490, 585 };
        private int[] limitPositionY = new int[] { 65, 65, 65 };

        private const int aNewTaxiCosts = 250000; //money that must be achieved for a new taxi
        private float hud_top_textSize = 1.1f; // textsize of the top hud

        public Taxi taxi;

        GalteNix.ALTANIA_XNA_TTF textWriter;

        // some lists
        List<LevelAssets> levelList;
        List<Customer> customerList;

        // some members
        private Settings settings;
        private int activeLevel; // which level
        private double lastTimeANewCustomerCame; // time since last new customer
        private int randomTimeForNewCustomer; // time until next customer after lastTimeANewCustomerCame
        static int newCustomerMinTime = 6000; // min time until a new customer comes
        static int newCustomerMaxTime = 15000; // max time a new customer comes
        int customerCounter; // gets the id for a customer
        int killedCustomers;
        int drivenCustomers;
        int totalDrivenCustomers;
        bool pause;
        bool levelFinished;
        List<string> levelNameList;
        bool debugMode;
        bool gameOver;
        PlayerIndex controllingPlayer;
        bool endOfTrialMode;

        KeyboardState previousKeyboardState, actualKeyboardState;

        bool PlayedThroughAllLevels;
        Texture2D fontBackground;
        Vector2 fontBackgroundPosition;
        Texture2D playedThroughGameTexture;

        int earnedMoneyForNewTaxi;
        bool earnedANewTaxi;
        double newTaxiEarnedTime;

        bool isPlayingWithKeyboard;

        int reallyShowHelpTime;
        int showCollisionIndicator;

        private static int nrOfPixelChecksThisTurn = 0;
        private static int maxNrOfPixelChecks = 0;

        bool adjustedMoneyToDifficulty;
        double levelPlayTime;

        Texture2D loadingBackground;


        /// <summary>
        /// Level can be normal or active
        /// </summary>
        bool active;

        Texture2D backgroundWrecked;
        Vector2 backgroundWreckedPos;
        Random random;

        List<Platform> platformList;
        List<Obstacle> obstacleList;
        List<Border> borderList;
        List<Movable> movableList;
        Obstacle hud;
        int runningSlowly;
        double frameDrop;

        public enum Difficulty
        {
            Easy,
            Normal,
            Ultra
        }

        private enum levelFontNumbers
        { 
            Standard,
            Big,
            XboxController
        }
        /// <summary>
        /// Difficulty mode for the game
        /// </summary>
        public Difficulty difficulty;

        
        /// <summary>
        /// Set if the player uses the keyboard
        /// </summary>
        /// <param name="b"></param>
        public void setIsPlayingWithKeyboard(bool b)
        {
            isPlayingWithKeyboard = b;
        }
        /// <summary>
        /// asks for active
        /// </summary>
        /// <returns></returns>
        public bool isActive()
        {
            return active;
        }
        /// <summary>
        /// Set default level to true or false
        /// </summary>
        /// <param name="b"></param>
        public void setActive(bool b)
        {
            active = b;
            if (active == false)
            {
                GamePad.SetVibration(controllingPlayer, 0.0f, 0.0f);
            }
        }

        /// <summary>
        /// Set landing gear of Taxi to up or down
        /// </summary>
        /// <param name="lg"></param>
        public void setTaxiLandingGear(bool lg)
        {
            taxi.setStandardLandingGearUp(lg);
        }

        /// <summary>
        /// Get Taxi position back for the Editor level
        /// </summary>
        /// <returns></returns>
        public Vector2 getTaxiPosition()
        {
            return taxi.getPosition();
        }

        /// <summary>
        /// Set taxi position, starting position
        /// </summary>
        /// <param name="pos"></param>
        public void setTaxiPosition(Vector2 pos)
        {
            taxi.setStartPosition(pos);
        }
        public void setDifficulty(Difficulty d)
        {
            difficulty = d;

            switch (difficulty)
            {
                case Difficulty.Easy:
                    for (int i = 0; i < levelList.Count; i++)
                    {
                        levelList[i].setGravity(0.15f);
                        taxi.setDifficultyEasy();
                    }
                    break;

                case Difficulty.Normal:
                    for (int i = 0; i < levelList.Count; i++)
                    {
                        levelList[i].setGravity(0.2f);
                        taxi.setDifficultyNormal();
                    }
                    break;

                case Difficulty.Ultra:
                    for (int i = 0; i < levelList.Count; i++)
                    {
                        levelList[i].setGravity(0.24f);
                        taxi.setDifficultyUltra();
                    }
                    break;

                default:
                    break;

            }
        }

        /// <summary>
        /// initializes the level
        /// </summary>
        /// <param name="g"></param>
        /// <param name="sfx"></param>
        public void initialize(Game g, SoundFx sfx)
        {
            myGame = g;

            debugMode = false;
            customerCounter = -1;
            killedCustomers = 0;
            drivenCustomers = 0;
            totalDrivenCustomers = 0;

            levelNameList = new List<string>();

            // read the leveltitles
            string absolutePath;
#if WINDOWS
            absolutePath = Path.Combine(StorageContainer.TitleLocation, "Content/Level/Levels.n1crt");
#else
            absolutePath = Path.Combine(StorageContainer.TitleLocation, "Content/Level/Levels.n1crt");
#endif
            StreamReader streamReader = new StreamReader(absolutePath);
            while (!streamReader.EndOfStream)
                levelNameList.Add(streamReader.ReadLine());
            streamReader.Close();

            levelList = new List<LevelAssets>();
            for (int i = 0; i < levelNameList.Count; i++)
            {
                levelList.Add(new LevelAssets());
                levelList[i].Initialize(myGame, levelNameList[i]);
                levelList[i].setGravity(0.16f);
            }

            if (levelNameList.Count == 0)
                throw (new Exception("Exception: No Levels found"));
            activeLevel = 0;
            taxi = new Taxi();
            taxi.initialize(myGame, sfx, false);
            pause = false;
            levelFinished = false;
            customerList = new List<Customer>();
            customerList.Clear();

            textWriter = new GalteNix.ALTANIA_XNA_TTF();
            textWriter.Initialize(myGame, "Font1");
            textWriter.addFont("LevelOver");
            textWriter.addFont("xboxControllerSpriteFont");
            
            startLevel(activeLevel, new GameTime());
            lastTimeANewCustomerCame = 0;

            fontBackground = myGame.Content.Load<Texture2D>("graphics/font_background");
            fontBackgroundPosition.X = 200f;
            fontBackgroundPosition.Y = 150f;

            playedThroughGameTexture = myGame.Content.Load<Texture2D>("graphics/background_space");
            loadingBackground = myGame.Content.Load<Texture2D>("graphics/background_space");
            backgroundWrecked = myGame.Content.Load<Texture2D>("graphics/background_wrecked");
            backgroundWreckedPos = new Vector2(250, 200);

            random = new Random();
        }

        /// <summary>
        /// changes the name of a level
        /// </summary>
        /// <param name="s"></param>
        public void setName(string s)
        {
            playerName = s;
        }

        /// <summary>
        /// Sets the settings for the Game
        /// </summary>
        /// <param name="s"></param>
        public void setSettings(Settings s)
        {
            settings = s;
            taxi.setSettings(s);
        }

        /// <summary>
        /// flag for debugmode
        /// </summary>
        /// <param name="d"></param>
        public void setDebugMode(bool d)
        {
            debugMode = d;
            for (int i = 0; i < customerList.Count; i++)
                customerList[i].setDebugMode(debugMode);
            for (int i = 0; i < levelList.Count; i++)
                levelList[i].setDebugMode(debugMode);

            taxi.setDebugMode(debugMode);
        }

        /// <summary>
        /// saves the list of all levels, needed for editor
        /// </summary>
        /// <param name="newLevelName"></param>
        public void saveLevelNameList(string newLevelName)
        {
            levelNameList.Add(newLevelName);
            string absolutePath;

            absolutePath = Path.Combine(StorageContainer.TitleLocation, "Content/Level/Levels.n1crt");

            StreamWriter streamWriter = new StreamWriter(absolutePath);
            for (int i = 0; i < levelNameList.Count; i++)
                streamWriter.WriteLine(levelNameList[i]);
            streamWriter.Close();
        }

        /// <summary>
        /// get the list of all levels
        /// </summary>
        /// <returns></returns>
        public List<LevelAssets> getLevelList()
        {
            return levelList;
        }

        public void setPause(bool input)
        {
            pause = input;
            taxi.setPause(input);
        }

        /// <summary>
        /// get number of levels
        /// </summary>
        /// <returns></returns>
        public int getNumberOfLevels()
        {
            return levelList.Count;
        }

        /// <summary>
        /// get active level number
        /// </summary>
        /// <returns></returns>
        public int getActiveLevel()
        {
            return activeLevel;
        }

        /// <summary>
        /// modify level to a certain one
        /// </summary>
        /// <param name="levelNr"></param>
        public void changeLevelTo(int levelNr, GameTime gameTime)
        {
            if (levelNr != activeLevel)
            {
                if (levelNr < levelList.Count)
                    activeLevel = levelNr;
                else
                    activeLevel = 0;

                reset(activeLevel, false);
                startLevel(activeLevel, gameTime);

                taxi.setStandardLandingGearUp(levelList[activeLevel].getLandingGearUp());

                if (levelNr >= numberOfTrialLevels && Guide.IsTrialMode == true)
                {
                    endOfTrialMode = true;
                }
            }
        }

        /// <summary>
        /// checks for happy customers
        /// </summary>
        public void searchForHappyCustomers(GameTime gameTime)
        {
            for (int i = 0; i < customerList.Count; i++)
            {
                if (customerList[i].getIsHappy() == true && customerList[i].getHappySince() <= 0)
                    customerList[i].setHappySince(gameTime.TotalGameTime.TotalMilliseconds);

                if (customerList[i].getIsHappy() == true)
                {
                    if (customerList[i].getHappySince() - gameTime.TotalGameTime.TotalMilliseconds <= -2500)
                    {
                        customerList.RemoveAt(i);
                    }
                }
            }
        }

        /// <summary>
        /// after random time add a new customer
        /// </summary>
        /// <param name="gameTime"></param>
        public void timedAddNewCustomer(GameTime gameTime)
        {
            if (randomTimeForNewCustomer <= 0)
                randomTimeForNewCustomer = random.Next(newCustomerMinTime, newCustomerMaxTime);
            lastTimeANewCustomerCame += gameTime.ElapsedGameTime.TotalMilliseconds;
            if (lastTimeANewCustomerCame > randomTimeForNewCustomer)
            {
                lastTimeANewCustomerCame = 0;
                addNewCustomerToList(gameTime);
                randomTimeForNewCustomer = random.Next(newCustomerMinTime, newCustomerMaxTime);
            }
        }

        /// <summary>
        /// looks for the customer with the corresponding ID
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public int getCustomerNrByID(int id)
        {
            for (int i = 0; i < customerList.Count; i++)
            {
                if (customerList[i].getCustomerID() == id)
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// checks if the taxi landed on a platform
        /// if the actual customer is on this platform ok
        /// else nothing
        /// </summary>
        /// <param name="platformNr"></param>
        public void landedSafelyOnPlatform(int platformNr)
        {
            if (taxi.getCustomerInTaxi() != -1)
            {
                int i = getCustomerNrByID(taxi.getCustomerInTaxi());
                if (customerList[i].getGoalPlatformNr() == platformNr)
                {
                    customerList[i].setSitsInTaxi(false, true);
                    customerList[i].setPosition(taxi.getPosition());
                    customerList[i].setIsHappy(true);
                    taxi.addMoney(customerList[i].getMoney());

                    earnedMoneyForNewTaxi += customerList[i].getMoney();
                    if (earnedMoneyForNewTaxi > aNewTaxiCosts)
                    {
                        if (taxi.addLife() == true)
                            earnedANewTaxi = true;
                        earnedMoneyForNewTaxi -= aNewTaxiCosts;
                    }
                    levelList[activeLevel].getPlatformList()[customerList[i].getSpawnPlatformNr()].setToFreeForCustomer();
                    totalDrivenCustomers++;
                    drivenCustomers++;

                    int money = customerList[i].getMoney();

                    if (money >= 7000)
                        taxi.setPlayThankYouSound();

                    taxi.setCustomerInTaxi(-1);
                }
            }

            if (taxi.getCustomerInTaxi() != -1)
                return;
            if (levelList[activeLevel].getPlatformList()[platformNr].isFreeForCustomer() == true)
                return;
            for (int i = 0; i < customerList.Count; i++)
            {
                if (customerList[i].getSpawnPlatformNr() == platformNr && !customerList[i].getIsHappy())
                {
                    customerList[i].setSitsInTaxi(true, true);
                    taxi.setCustomerInTaxi(customerList[i].getCustomerID());
                    taxi.setGoalPlatform(customerList[i].getGoalPlatformNr());
                    taxi.setPlayPassengerInSound(true);
                    break;
                }
            }
        }

        /// <summary>
        /// kills a customer
        /// </summary>
        /// <param name="customerID"></param>
        public void killCustomer(int customerID)
        {
            int nr = getCustomerNrByID(customerID);
            if (taxi.getCustomerInTaxi() != -1 && nr >= 0 && customerList.Count >= 1)
            {
                levelList[activeLevel].getPlatformList()[customerList[nr].getSpawnPlatformNr()].setToFreeForCustomer();
                customerList.RemoveAt(nr);
                taxi.setCustomerInTaxi(-1);
                killedCustomers++;
            }
        }

        /// <summary>
        /// kind of param for which type of collision occurred
        /// </summary>
        /// <param name="collisionType"></param>
        /// <param name="withPlatform"></param>
        public void checkCollisionType(int collisionType, bool withPlatform, int objectNr)
        {
            if (taxi.isWrecked() == false)
                showCollisionIndicator = collisionType;

            switch (collisionType)
            {
                case 0:
                    taxi.collisionOccurred(false, false);
                    break;
                case 1:
                    taxi.collisionOccurred(true, false);
                    break;
                case 2:
                    taxi.collisionOccurred(true, false);
                    break;
                case 3:
                    taxi.collisionOccurred(true, true);
                    if (taxi.isWrecked() == false)
                    {
                        taxi.setPlayLandingSound(true);
                        if (Math.Abs(taxi.getSpeed().Y) > 0.05f)
                            taxi.setGamePadVibration(Convert.ToInt16(Math.Abs(taxi.getSpeed().Y) * 400));
                        if (withPlatform == true)
                        {
                            landedSafelyOnPlatform(objectNr);
                        }
                    }
                    else
                    {
                        if (taxi.getLandingGearUp())
                        {
                            if (showCollisionIndicator == 3)
                                showCollisionIndicator = 5;
                        }
                        else
                        {
                            if (showCollisionIndicator == 3)
                                showCollisionIndicator = 4;
                        }
                    }
                    
                    break;
            }
        }

        public bool addNewCustomerToList(GameTime gameTime)
        {
            lastTimeANewCustomerCame += gameTime.ElapsedGameTime.TotalMilliseconds;
            int platformSpawnID = 0;
            Random random = new Random();
            int platformCount = levelList[activeLevel].getPlatformList().Count;

            if (platformCount < 2) // no new cstomers if no more than 1 plattform
                return false;

            platformSpawnID = random.Next(platformCount);
            bool foundFreePlatform = false;

            if (levelList[activeLevel].getPlatformList()[platformSpawnID].isFreeForCustomer() == true)
            {
                levelList[activeLevel].getPlatformList()[platformSpawnID].setPlatformToNotAvailable();
                foundFreePlatform = true;
            }
            else   // random platform is not availabe
            {
                for (int i = 0; i < platformCount; i++)
                {
                    platformSpawnID++;  //look at the next platform                    
                    if (platformSpawnID > (platformCount - 1))
                        platformSpawnID = 0;

                    if (levelList[activeLevel].getPlatformList()[platformSpawnID].isFreeForCustomer() == true)
                    {
                        levelList[activeLevel].getPlatformList()[platformSpawnID].setPlatformToNotAvailable();
                        foundFreePlatform = true;
                        break;
                    }
                }
            }

            if (foundFreePlatform == false) // no customer for this because all platforms are occupied
                return false;

            customerList.Add(new Customer());
            customerList[customerList.Count - 1].Initialize(myGame, ++customerCounter);
            customerList[customerList.Count - 1].setSpawnPlatformNr(platformSpawnID);
            customerList[customerList.Count - 1].setGoalPlatformNr(random.Next(platformCount));
            if (customerList[customerList.Count - 1].getSpawnPlatformNr() == customerList[customerList.Count - 1].getGoalPlatformNr())
            {
                //not too easy
                int spawn = customerList[customerList.Count - 1].getGoalPlatformNr() + 1;
                if (spawn >= platformCount)
                    spawn = 0;
                customerList[customerList.Count - 1].setGoalPlatformNr(spawn);
            }
            customerList[customerList.Count - 1].setMoney(random.Next(15000, 20000));
            placeCustomer(customerList.Count - 1, platformSpawnID);
            return true;
        }

        public void placeCustomer(int CustomerNr, int platformNr)
        {
            int notNeededWidth = 15;
            int tooFarLeft = 10;
            Vector2 position = Vector2.Zero;
            Color[] colorData = levelList[activeLevel].getPlatformList()[platformNr].getTextureData();

            bool foundFreeSpaceForCustomer = false;
            int rectangleHeight = levelList[activeLevel].getPlatformList()[platformNr].getCollisionRectangle().Height;
            int rectangleWidth = levelList[activeLevel].getPlatformList()[platformNr].getCollisionRectangle().Width;
            for (int y = 0; y < rectangleHeight; y++)            // for each row
            {
                for (int x = 0; x < rectangleWidth; x++)        // and each column
                {
                    if (colorData[y * rectangleWidth + x].A != 0)              // found a pixel
                    {
                        foundFreeSpaceForCustomer = true;

                        //check, if enough width to put the customer
                        for (int i = 0; i < notNeededWidth; i++)
                        {
                            if (x + notNeededWidth > rectangleWidth || x - tooFarLeft < 0 
                                || colorData[y * rectangleWidth + x + i].A == 0)
                                foundFreeSpaceForCustomer = false;
                        }

                        if (foundFreeSpaceForCustomer == true)             // found a black pixel
                        {
                            x = x % levelList[activeLevel].getPlatformList()[platformNr].getCollisionRectangle().Width;

                            position.X = x + levelList[activeLevel].getPlatformList()[platformNr].getPosition().X;
                            position.Y = y + 1 + levelList[activeLevel].getPlatformList()[platformNr].getPosition().Y 
                                - customerList[CustomerNr].getCollisionRectangle().Height;
                            customerList[CustomerNr].setPosition(position);
                            return;
                        }
                    }
                }
            }
        }

        public void checkCollision()
        {
            int collisionType = 0;

            nrOfPixelChecksThisTurn = 0;

            for (int i = 0; i < platformList.Count; i++)
            {
                collisionType = IntersectPixels(taxi.getCollisionRectangle(), taxi.getTextureData(),
                    platformList[i].getCollisionRectangle(), platformList[i].getTextureData());
                if (collisionType != 0)
                {
                    checkCollisionType(collisionType, true, i);
                    return;
                }
            }
            for (int i = 0; i < obstacleList.Count; i++)
            {
                collisionType = IntersectPixels(taxi.getCollisionRectangle(), taxi.getTextureData(),
                    obstacleList[i].getCollisionRectangle(), obstacleList[i].getTextureData());
                if (collisionType != 0)
                {
                    checkCollisionType(collisionType, false, i);
                    return;
                }
            }
            for (int i = 0; i < borderList.Count; i++)
            {
                collisionType = IntersectPixels(taxi.getCollisionRectangle(), taxi.getTextureData(),
                    borderList[i].getCollisionRectangle(), borderList[i].getTextureData());
                if (collisionType != 0)
                {
                    checkCollisionType(collisionType, false, i);
                    return;
                }
            }
            for (int i = 0; i < movableList.Count; i++)
            {
                collisionType = IntersectPixels(taxi.getCollisionRectangle(), taxi.getTextureData(),
                    movableList[i].getCollisionRectangle(), movableList[i].getTextureData());
                if (collisionType != 0)
                {
                    checkCollisionType(collisionType, false, i);
                    return;
                }
            }

            // check collision with the hud when no terrain was hit
            collisionType = IntersectPixels(taxi.getCollisionRectangle(), taxi.getTextureData(),
                hud.getCollisionRectangle(), hud.getTextureData());
            if (collisionType != 0)
            {
                checkCollisionType(collisionType, false, 0);
                return;
            }

            collisionType = 0;
            checkCollisionType(collisionType, false, -1);
        }



        /// <summary>
        /// Determines if there is overlap of the non-transparent pixels between two
        /// sprites.
        /// </summary>
        /// <param name="rectangleA">Bounding rectangle of the first sprite</param>
        /// <param name="dataA">Pixel data of the first sprite</param>
        /// <param name="rectangleB">Bouding rectangle of the second sprite</param>
        /// <param name="dataB">Pixel data of the second sprite</param>
        /// <returns>0 for no overlap, 1 for an overlap, 2 for an overlap at the bottom line, 3 for a safe landing</returns>
        /// 
        static int IntersectPixels(Rectangle rectangleA, Color[] dataA,
                                    Rectangle rectangleB, Color[] dataB)
        {
            Vector2 collisionPosition = Vector2.Zero;
            return IntersectPixels(rectangleA, dataA, rectangleB, dataB, out collisionPosition);
        }
        static int IntersectPixels(Rectangle rectangleA, Color[] dataA,
                                    Rectangle rectangleB, Color[] dataB, out Vector2 collisionPosition)
        {
            // Find the bounds of the rectangle intersection
            int top = Math.Max(rectangleA.Top, rectangleB.Top);
            int bottom = Math.Min(rectangleA.Bottom, rectangleB.Bottom);
            int left = Math.Max(rectangleA.Left, rectangleB.Left);
            int right = Math.Min(rectangleA.Right, rectangleB.Right);
            bool belowBottomLine = false;
            bool aboveBottomLine = false;

            int rightestPixel = -1;

            collisionPosition.X = 0;
            collisionPosition.Y = 0;

            // Check every point within the intersection bounds
            for (int y = top; y < bottom; y++)
            {
                for (int x = left; x < right; x++)
                {
                    nrOfPixelChecksThisTurn++;
                    if (nrOfPixelChecksThisTurn > maxNrOfPixelChecks)
                        maxNrOfPixelChecks = nrOfPixelChecksThisTurn;

                    // Get the color of both pixels at this point
                    Color colorA = dataA[(x - rectangleA.Left) +
                                         (y - rectangleA.Top) * rectangleA.Width];
                    Color colorB = dataB[(x - rectangleB.Left) +
                                         (y - rectangleB.Top) * rectangleB.Width];

                    // If both pixels are not completely transparent,
                    if (colorA.A != 0 && colorB.A != 0)
                    {
                        int belowSafetyLineNr = 3;
                        if (y + belowSafetyLineNr >= bottom)
                        {
                            //kind of landing
                            belowBottomLine = true;

                            if (rightestPixel != -1
                                && x - rightestPixel > 10
                                )
                            {
                                //safe landing
                                collisionPosition.X = x;
                                collisionPosition.Y = y;
                                return 3;
                            }

                            rightestPixel = x;
                        }
                        else
                        {
                            collisionPosition.X = x;
                            collisionPosition.Y = y;
                            aboveBottomLine = true;
                        }
                    }
                }
            }
            if (belowBottomLine == true)
            {
                return 2;
            }
            else
               if (aboveBottomLine == true)
               {
                   return 1;
               }
            // no collision
            return 0;
        }

        public bool getTaxiOutOfLifes()
        {
            if (taxi.getLifes() <= 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// gets the score
        /// </summary>
        /// <returns></returns>
        public float getScore()
        {
            return taxi.getMoneyComplete();
        }

        /// <summary>
        /// gets number of played levels for current player
        /// </summary>
        /// <returns></returns>
        public int getNrOfPlayedLevels()
        {
            return nrOfPlayedLevels;
        }

        /// <summary>
        /// ask, if all levels are played
        /// </summary>
        /// <returns></returns>
        public bool getPlayedThroughAllLevels()
        {
            return PlayedThroughAllLevels;
        }

        public int getStartingLevel()
        {
            return startingLevel;
        }

        public void setStartingLevel(int nr)
        {
            startingLevel = nr;
        }

        /// <summary>
        /// Retrieves the controlling player
        /// </summary>
        public PlayerIndex getControllingPlayer()
        {
            return controllingPlayer;
        }

        /// <summary>
        /// Sets the controlling player
        /// </summary>
        /// <param name="cp"></param>
        public void setControllingPlayer(PlayerIndex cp)
        {
            controllingPlayer = cp;
            taxi.setControllingPlayer(cp);
            taxi.playOpeningSound();
        }

        /// <summary>
        /// level finished yes or no
        /// </summary>
        /// <returns></returns>
        public bool isFinished()
        {
            return levelFinished;
        }

        /// <summary>
        /// in level update everthing
        /// </summary>
        /// <param name="gameTime"></param>
        public void Update(GameTime gameTime)
        {
            if (newLevelTimer > 0)
            {
                newLevelTimer -= gameTime.ElapsedGameTime.Milliseconds;
                return;
            }

            if (pause == true)
                return;

            if (activeLevel >= numberOfTrialLevels && Guide.IsTrialMode == true)
            {
                endOfTrialMode = true;
                setPause(true);
                return;
            }

            GamePadState gamePadState = GamePad.GetState(controllingPlayer);
            GamePadButtons gamePadButtons = gamePadState.Buttons;

            if (gamePadButtons.Y == ButtonState.Pressed && taxi.isWrecked() == true)
            {
                killCustomer(taxi.getCustomerInTaxi());
                taxi.recallWreck();

                showCollisionIndicator = 0;

                wreckingTimer = levelList[0].getTimeRemaining() - 3000;
            }
            if (GamePad.GetState(controllingPlayer).Buttons.A == ButtonState.Pressed
                && isLevelGoalFulfilled() == true)
            {
                levelList[activeLevel].setLevelTimeRemainingToZero();
            }

            checkCollision();
            if (!gameTime.IsRunningSlowly)
                taxi.update(gameTime);
            else
                runningSlowly++;

            searchForHappyCustomers(gameTime);
            if (!taxi.isWrecked())
                timedAddNewCustomer(gameTime);
            for (int i = 0; i < customerList.Count; i++)
            {
                if (!taxi.isWrecked())
                    customerList[i].Update(gameTime);
            }
            // when customer is in taxi and taxi is wrecked then kill them both
            if (taxi.isWrecked() == true)
            {
                killCustomer(taxi.getCustomerInTaxi());
            }
            
            levelPlayTime += gameTime.ElapsedGameTime.TotalMilliseconds;
            if (levelPlayTime > 1000)
            {
                settings.increaseAbsolutePlayTime(1);
                levelPlayTime -= 1000;
            }

            settings.medals.testForNewMedals(activeLevel, startingLevel, (int)difficulty,
                taxi.getMoneyComplete(), totalDrivenCustomers, gameTime, settings.getAbsolutePlayTime());
        }

        /// <summary>
        /// start a level
        /// </summary>
        /// <param name="nr"></param>
        public void startLevel(int nr, GameTime gameTime)
        {
            levelList[activeLevel].reloadLevelData(); // reload so the counters of the movables are reset

             platformList = levelList[activeLevel].getPlatformList();
             obstacleList = levelList[activeLevel].getObstacleList();
             borderList = levelList[activeLevel].getBorderList();
             movableList = levelList[activeLevel].getMovableList();
             hud = levelList[activeLevel].getHud();



            levelList[activeLevel].setGravity(0.16f);
            taxi.stopOpeningSound();
            levelFinished = false;
            taxi.setStartPosition(levelList[nr].getStartingPosition());
            taxi.setStandardLandingGearUp(levelList[nr].getLandingGearUp());
            taxi.start();
            pause = false;
            addNewCustomerToList(gameTime);
            taxi.setStartLevelSound(true);

            taxi.setGravity(levelList[activeLevel].getGravity());
            switch (difficulty)
            {
                case Difficulty.Easy:
                    levelList[nr].increaseTimeLimit((int)(levelList[nr].getStandardLimit() * 1f));
                    break;
                case Difficulty.Normal:
                    levelList[nr].increaseTimeLimit((int)(levelList[nr].getStandardLimit() * 0.5f));
                    break;
                case Difficulty.Ultra:
                    levelList[nr].increaseTimeLimit((int)(levelList[nr].getStandardLimit() * 0f));
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Test if taxi is wrecked (for the taxi draw sound to be switched of)
        /// </summary>
        /// <returns></returns>
        public bool getIsTaxiWrecked()
        {
            return taxi.isWrecked();
        }

        /// <summary>
        /// reset the whole level + all optimize counters
        /// </summary>
        /// <param name="levelNr"></param>
        public void reset(int levelNr, bool fullReset)
        {
            if (levelNr > levelList.Count)
                return;
            if (fullReset == true)
            {
                totalDrivenCustomers = 0;
                nrOfPlayedLevels = 1;
                startingLevel = 1;
                endOfTrialMode = false;
                earnedMoneyForNewTaxi = 0;
                adjustedMoneyToDifficulty = false;
            }

            newLevelTimer = 2500;
            customerList.Clear();
            customerCounter = -1;
            killedCustomers = 0;
            drivenCustomers = 0;

            taxi.reset(fullReset);
            for (int i = 0; i < levelList[levelNr].getPlatformList().Count; i++)
                levelList[levelNr].getPlatformList()[i].reset();
            levelList[levelNr].reset();

            gameOver = false;

            showCollisionIndicator = 0;

            switch (difficulty)
            {
                case Difficulty.Easy:
                    showHelpTime = levelList[0].getTimeLimit();
                    wreckingTimer = levelList[0].getTimeLimit() - 5000;
                    break;
                case Difficulty.Normal:
                    showHelpTime = levelList[0].getTimeLimit();
                    wreckingTimer = levelList[0].getTimeLimit() - 5000;
                    break;
                case Difficulty.Ultra:
                    showHelpTime = levelList[0].getStandardLimit();
                    wreckingTimer = levelList[0].getStandardLimit() - 5000;
                    break;
            }

        }

        public bool getGameOver()
        {
            return gameOver;
        }

        /// <summary>
        /// ask, if level is finished
        /// </summary>
        /// <returns></returns>
        public bool getLevelFinished()
        {
            return levelFinished;
        }

        /// <summary>
        /// finds next level from list
        /// </summary>
        /// <returns></returns>
        public int findNextLevel(int actualLevelNr)
        {
            actualLevelNr++;
            if (actualLevelNr >= levelList.Count)
                return 0;
            else
                return actualLevelNr;
        }

        public bool getEndOfTrialMode()
        {
            return endOfTrialMode;
        }

        public void resetEndOfTrialMode()
        {
            endOfTrialMode = false;
        }

        /// <summary>
        /// goto next level
        /// </summary>
        public void advanceToNextLevel(GameTime gameTime)
        {
            if (taxi.getLifes() <= 0)
                return;

            if (Guide.IsTrialMode == true)
            {
                if (activeLevel >= numberOfTrialLevels-1)
                {
                    endOfTrialMode = true;
                    setPause(true);
                    return;
                }
            }
            else
            {
                endOfTrialMode = false;
            }

            levelFinished = false;
            nrOfPlayedLevels++;
            if (nrOfPlayedLevels > levelList.Count)
            {
                // really finished
                PlayedThroughAllLevels = true;
                gameOver = true;
                setPause(true);
                nrOfPlayedLevels--;
                return;
            }
            levelList[activeLevel].clear();

            activeLevel = findNextLevel(activeLevel);

            if (!settings.isUnlocked(activeLevel))
            {
                settings.unlockLevel(activeLevel);
            }

            maxNrOfPixelChecks = 0;

            reset(activeLevel, false);
            startLevel(activeLevel, gameTime);
        }

        public void ExecuteAndDrawLevelLimitations(GameTime gameTime, SpriteBatch spriteBatch)
        {
            if (taxi.getLifes() > 0 && pause == false && taxi.isWrecked() == false)
            {
                levelList[activeLevel].addTimePassed(gameTime.ElapsedGameTime.Milliseconds);
            }

            int moneyLimit = levelList[activeLevel].getMoneyLimit();
            int timeRemaining = levelList[activeLevel].getTimeRemaining() / 1000;
            int customerLimit = levelList[activeLevel].getCustomerLimit();

            float moneyThisShiftImproved = textWriter.floatBegrenzen(taxi.getMoneyThisShift() * 0.001f);

            int nowLimit = 0;

            if (gameOver == true && adjustedMoneyToDifficulty == false)
            {
                adjustedMoneyToDifficulty = true;
                switch (difficulty)
                {
                    case Difficulty.Normal:
                        taxi.adjustMoneyToDifficulty(1.25f);
                        break;
                    case Difficulty.Ultra:
                        taxi.adjustMoneyToDifficulty(1.5f);
                        break;
                }
            }

            // Shift
            textWriter.setColor(Color.LightGreen);
            if (playerName.Equals("+++Singleplayer+++") == false)
                textWriter.plainDraw(93, 81, hud_top_textSize, playerName, spriteBatch, (int)levelFontNumbers.Standard);
            textWriter.plainDraw(93, 51, hud_top_textSize, "Level " + (activeLevel + 1), spriteBatch, (int)levelFontNumbers.Standard);
            if (moneyLimit > 0)
            {
                if (moneyThisShiftImproved < moneyLimit)
                {
                    textWriter.setColor(Color.LightPink);
                    textWriter.WriteText(limitPositionX[nowLimit], limitPositionY[nowLimit], hud_top_textSize, "Money: ", moneyThisShiftImproved, " / ", moneyLimit, spriteBatch, (int)levelFontNumbers.Standard);
                }
                else
                {
                    textWriter.setColor(Color.LightGreen);
                    textWriter.WriteText(limitPositionX[nowLimit], limitPositionY[nowLimit], hud_top_textSize, "Money: ", moneyThisShiftImproved, " / ", moneyLimit, spriteBatch, (int)levelFontNumbers.Standard);
                }
                nowLimit++;
            }
            if (customerLimit > 0)
            {
                if (drivenCustomers < customerLimit)
                {
                    textWriter.setColor(Color.LightPink);
                    textWriter.WriteText(limitPositionX[nowLimit], limitPositionY[nowLimit], hud_top_textSize, "Passengers: ", drivenCustomers, " / ", customerLimit, spriteBatch, (int)levelFontNumbers.Standard);
                }
                else
                {
                    textWriter.setColor(Color.LightGreen);
                    textWriter.WriteText(limitPositionX[nowLimit], limitPositionY[nowLimit], hud_top_textSize, "Passengers: ", drivenCustomers, " / ", customerLimit, spriteBatch, (int)levelFontNumbers.Standard);
                }
                nowLimit++;
            }

            // change color to default
            textWriter.setColor(Color.LightGreen);

            if (gameOver == true && PlayedThroughAllLevels == true)
            {
                spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
                spriteBatch.Draw(playedThroughGameTexture, Vector2.Zero, Color.White);
                spriteBatch.End();


                textWriter.setColor(Color.LightPink);
                textWriter.WriteText(400, 140, 1.4f, "Game over", spriteBatch, (int)levelFontNumbers.Big);
                textWriter.WriteText(400, 200, 0.8f, "Congratulations - You have", spriteBatch, (int)levelFontNumbers.Big);
                textWriter.WriteText(400, 250, 0.8f, "played through all levels", spriteBatch, (int)levelFontNumbers.Big);
                textWriter.WriteText(400, 300, 0.8f, "Nobody ever thought this could happen", spriteBatch, (int)levelFontNumbers.Big);
                textWriter.WriteText(400, 350, 0.8f, "Maybe you should do something more meaningful now", spriteBatch, (int)levelFontNumbers.Big);
                textWriter.WriteText(400, 400, 0.8f, "For example play again and beat your highscore ;)", spriteBatch, (int)levelFontNumbers.Big);
                textWriter.WriteText(400, 530, 1.2f, "Press      to continue", spriteBatch, (int)levelFontNumbers.Big);

                textWriter.setColor(Color.White);
                textWriter.WriteText(345, 530, 0.75f, "%", spriteBatch, (int)levelFontNumbers.XboxController);
            }
            else
            {
                if (taxi.getLifes() <= 0)
                {
                    spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
                    spriteBatch.Draw(fontBackground, fontBackgroundPosition, Color.White);
                    spriteBatch.End();


                    textWriter.setColor(Color.LightPink);
                    textWriter.WriteText(400, 220, 1.4f, "Game Over", spriteBatch, (int)levelFontNumbers.Big);

                    if (isPlayingWithKeyboard == false)
                    {
                        textWriter.WriteText(400, 400, 1.2f, "Press      to Continue", spriteBatch, (int)levelFontNumbers.Big);
                        textWriter.setColor(Color.White);
                        textWriter.WriteText(345, 400, 0.75f, "%", spriteBatch, (int)levelFontNumbers.XboxController);
                    }
                    else
                    {
                        textWriter.WriteText(400, 400, 1.0f, "Press ESCAPE to Continue", spriteBatch, (int)levelFontNumbers.Big);
                    }

                    gameOver = true;

                    if (timeRemaining > 0)
                    {
                        textWriter.WriteText(400, 300, 0.9f, "You wrecked all your Cabs", spriteBatch, (int)levelFontNumbers.Big);
                    }
                }

                if (timeRemaining > 0)
                {

                    if (timeRemaining < 10)
                        textWriter.setColor(Color.LightPink);
                    else
                        textWriter.setColor(Color.LightGreen);
                    textWriter.WriteText(650, 65, hud_top_textSize, "Time: ", timeRemaining, spriteBatch, (int)levelFontNumbers.Standard);
                }
                else
                {
                    textWriter.setColor(Color.LightPink);
                    textWriter.WriteText(650, 65, hud_top_textSize, "Time: ", 0f, spriteBatch, (int)levelFontNumbers.Standard);

                    if (moneyThisShiftImproved < moneyLimit || drivenCustomers < customerLimit)
                    {

                        textWriter.WriteText(400, 300, 1.25f, "You are out of Time", spriteBatch, (int)levelFontNumbers.Big);
                        taxi.setGameOver();
                        gameOver = true;
                    }
                    else
                    {
                        spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
                        spriteBatch.Draw(fontBackground, fontBackgroundPosition, Color.White);
                        spriteBatch.End();

                        textWriter.setColor(Color.White);
                        textWriter.WriteText(405, 300, "You were successful", spriteBatch, (int)levelFontNumbers.Big);
                        textWriter.WriteText(400, 200, "Your Shift is over", spriteBatch, (int)levelFontNumbers.Big);

                        if (isPlayingWithKeyboard == false)
                        {
                            textWriter.WriteText(250, 400, "Press ", spriteBatch, (int)levelFontNumbers.Big);
                            textWriter.setColor(Color.White);
                            textWriter.WriteText(308, 400, 0.5f, "'", spriteBatch, (int)levelFontNumbers.XboxController);
                            textWriter.setColor(Color.White);
                        }
                        else
                        {
                            textWriter.WriteText(250, 400, "Press ENTER", spriteBatch, (int)levelFontNumbers.Big);
                        }
                        textWriter.WriteText(455, 400, " for the next Level", spriteBatch, (int)levelFontNumbers.Big);


                        levelFinished = true;
                        taxi.setPause(true);
                        setPause(true);
                        GamePad.SetVibration(controllingPlayer, 0.0f, 0.0f);
                    }
                }
            }
        }

        /// <summary>
        /// Checks for finished fulfilled level
        /// Used to determine if box "Level goal fulfilled" 
        /// can be marked. 
        /// </summary>
        /// <returns></returns>
        public bool isLevelGoalFulfilled()
        {
            int moneyLimit = levelList[activeLevel].getMoneyLimit();
            int customerLimit = levelList[activeLevel].getCustomerLimit();
            float moneyThisShiftImproved = textWriter.floatBegrenzen(taxi.getMoneyThisShift() * 0.001f);

            if (moneyLimit <= moneyThisShiftImproved && customerLimit <= drivenCustomers)
                return true;
            else
                return false;
        }

        public void DrawHud(SpriteBatch spriteBatch)
        {
            taxi.DrawHudInformation(spriteBatch);

            textWriter.setColor(Color.Black);
            textWriter.WriteText(405, 525, 1.3f, "Landing Speed", spriteBatch, (int)levelFontNumbers.Standard);
            textWriter.setColor(Color.LightGreen);
        }

        /// <summary>
        /// draws everything for the taxi-level
        /// </summary>
        /// <param name="gameTime"></param>
        /// <param name="spriteBatch"></param>
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            if (newLevelTimer > 0)
            {
                spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
                spriteBatch.Draw(loadingBackground, Vector2.Zero, Color.White);
                spriteBatch.End();

                textWriter.setColor(Color.White);
                textWriter.WriteText(400, 200, 1.2f, "Loading Level " + (activeLevel + 1), spriteBatch, (int)levelFontNumbers.Standard);

                if (playerName.Equals("+++Singleplayer+++") == false)
                    textWriter.WriteText(400, 300, 1f, "Get ready " + playerName, spriteBatch, (int)levelFontNumbers.Big);
                else if (nrOfPlayedLevels > 1) // if more levelns, write highscore
                {
                    string tText = String.Format("{0:0.00$}", taxi.getMoneyComplete() * 0.001f);
                    textWriter.plainDraw(295, 300, 1f, "Earnings: " + tText, spriteBatch, (int)levelFontNumbers.Big);
                    textWriter.plainDraw(295, 350, 1f, "Passengers: " + totalDrivenCustomers, spriteBatch, (int)levelFontNumbers.Big);
                }

                return;
            }

            levelList[activeLevel].Draw(spriteBatch, gameTime);

            textWriter.setColor(Color.LightGreen);

            DrawHud(spriteBatch);


            taxi.Draw(gameTime, spriteBatch, false, false);

            if (activeLevel == 0 && nrOfPlayedLevels <= 1)
            {
                if (taxi.showLandingGearHelpText(spriteBatch, isPlayingWithKeyboard))
                {
                    if (reallyShowHelpTime == 0)
                        reallyShowHelpTime = levelList[0].getTimeRemaining();
                    else
                        if (reallyShowHelpTime - 200 >= levelList[0].getTimeRemaining())
                            showHelpTime = levelList[0].getTimeRemaining() - 1500;
                }
                else
                {
                    reallyShowHelpTime = 0;
                }
            }

            if (activeLevel == 0 && levelList[0].getTimeRemaining() > wreckingTimer)
            {
                textWriter.setColor(Color.Yellow);
                if (isPlayingWithKeyboard == false)
                {
                    textWriter.WriteText(420, 90, 1.2f, "Press LEFT STICK UP to take off", spriteBatch, (int)levelFontNumbers.Standard);
                }
                else
                {
                    textWriter.WriteText(420, 90, 1.2f, "Press UP to take off", spriteBatch, (int)levelFontNumbers.Standard);
                }
            }

            if (activeLevel == 0 && nrOfPlayedLevels <= 1 && levelList[0].getTimeRemaining() > showHelpTime)
            {
                if (showCollisionIndicator < 1 || showCollisionIndicator > 5)
                {
                    if (isLevelGoalFulfilled() == false)
                    {
                        textWriter.setColor(Color.Yellow);
                        if (isPlayingWithKeyboard == false)
                        {
                            textWriter.WriteText(420, 120, 1.2f, "Press      to switch landing gear", spriteBatch, (int)levelFontNumbers.Standard);
                            textWriter.WriteText(420, 150, 1.2f, "You cannot fly left or right with lowered landing gear", spriteBatch, (int)levelFontNumbers.Standard);
                            textWriter.setColor(Color.White);
                            textWriter.WriteText(338, 120, 0.4f, ")", spriteBatch, (int)levelFontNumbers.XboxController);
                        }
                        else
                        {
                            textWriter.WriteText(420, 120, 1.2f, "Press SPACE to switch landing gear", spriteBatch, (int)levelFontNumbers.Standard);
                            textWriter.WriteText(420, 150, 1.2f, "You cannot fly left or right with lowered landing gear", spriteBatch, (int)levelFontNumbers.Standard);
                        }
                    }
                }
            }

            if (activeLevel == 0 && nrOfPlayedLevels <= 1)
            {
                textWriter.setColor(Color.Yellow);
                switch (showCollisionIndicator)
                {
                    case 0:
                        break;
                    case 1:// to safe land you have to lower landing gear and land on plain ground
                        textWriter.WriteText(400, 120, 1.2f, "To land safely you must lower landing gear", spriteBatch, (int)levelFontNumbers.Standard);
                        textWriter.WriteText(400, 150, 1.2f, "and land on plain ground", spriteBatch, (int)levelFontNumbers.Standard);
                        break;
                    case 2:// to safe land you have to lower landing gear and land on plain ground
                        textWriter.WriteText(400, 120, 1.2f, "To land safely you must lower landing gear", spriteBatch, (int)levelFontNumbers.Standard);
                        textWriter.WriteText(400, 150, 1.2f, "and land on plain ground", spriteBatch, (int)levelFontNumbers.Standard);
                        break;
                    case 4:// too hard impact
                        textWriter.WriteText(400, 180, 1.5f, "You landed too hard", spriteBatch, (int)levelFontNumbers.Standard);
                        break;
                    case 5:// nothing wrong, but landing gear wasnt activated
                        textWriter.WriteText(400, 210, 1.2f, "You have not lowered landing gear", spriteBatch, (int)levelFontNumbers.Standard);
                        break;
                }
            }


            // If in debug mode, draw system information debug info
            if (debugMode == true)
            {
                textWriter.WriteText(125, 150, "FPS: ", (float)(1000 / gameTime.ElapsedGameTime.TotalMilliseconds), spriteBatch, (int)levelFontNumbers.Standard);
                textWriter.WriteText(125, 200, "NrOfCustomers = ", customerList.Count, spriteBatch, (int)levelFontNumbers.Standard);
                textWriter.WriteText(125, 250, "NrOfPlatforms = ", levelList[activeLevel].getPlatformList().Count, spriteBatch, (int)levelFontNumbers.Standard);
                textWriter.WriteText(125, 300, "TotalDriven = ", totalDrivenCustomers, spriteBatch, (int)levelFontNumbers.Standard);
                textWriter.WriteText(125, 350, "Gravity = ", levelList[activeLevel].getGravity(), spriteBatch, (int)levelFontNumbers.Standard);
            }

            if (earnedANewTaxi == true)
            {
                if (newTaxiEarnedTime <= 0)
                    newTaxiEarnedTime = gameTime.TotalGameTime.TotalMilliseconds;
                if (newTaxiEarnedTime + 3000 > gameTime.TotalGameTime.TotalMilliseconds)
                {
                    textWriter.setColor(Color.Yellow);
                    textWriter.WriteText(400, 95, 1.2f, "You have earned a new taxi ", spriteBatch, (int)levelFontNumbers.Standard);
                }
                else
                {
                    earnedANewTaxi = false;
                    newTaxiEarnedTime = 0;
                }
            }

            for (int i = 0; i < customerList.Count; i++)
                customerList[i].Draw(spriteBatch, taxi.getPosition());

            ExecuteAndDrawLevelLimitations(gameTime, spriteBatch);

            if (taxi.isWrecked() == true && taxi.getLifes() > 0 && gameOver == false)
            {
                textWriter.setColor(Color.Yellow);
                if (pause == false)
                {
                    if (isPlayingWithKeyboard == false)
                    {
                        spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
                        spriteBatch.Draw(backgroundWrecked, backgroundWreckedPos, Color.White);
                        spriteBatch.End();

                        textWriter.WriteText((int)backgroundWreckedPos.X + 148, (int)backgroundWreckedPos.Y + 25, 1.5f, "Press      to continue", spriteBatch, (int)levelFontNumbers.Standard);
                        textWriter.WriteText((int)backgroundWreckedPos.X + 110, (int)backgroundWreckedPos.Y + 25, 0.4f, "(", spriteBatch, (int)levelFontNumbers.XboxController);
                    }
                    else
                    {
                        textWriter.WriteText(205, 200, 1.5f, "Press ENTER to continue", spriteBatch, (int)levelFontNumbers.Standard);
                    }
                }
            }
            if (isLevelGoalFulfilled() == true && gameOver == false)
            {
                textWriter.setColor(Color.Yellow);
                textWriter.WriteText(400, 115, 1.25f, "Press      to complete level", spriteBatch, (int)levelFontNumbers.Standard);
                textWriter.setColor(Color.White);
                textWriter.WriteText(339, 115, 0.35f, "'", spriteBatch, (int)levelFontNumbers.XboxController);
            }
        }
    }
}
