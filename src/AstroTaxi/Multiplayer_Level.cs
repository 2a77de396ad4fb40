#region File Description
//-----------------------------------------------------------------------------
// This is the level class in which all the action takes place
// it takes care of the Background and the borders which are drawn
// with 2D graphics
//  
//-----------------------------------------------------------------------------
#endregion

#region Using Statements
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
#endregion

namespace AstroTaxi
{
    /// <summary>
    /// Runs a two-player level session. It holds both players' taxis, the customers on the active
    /// level and every loaded level, and each frame it handles collisions, pickups, deliveries,
    /// timers, level wins and drawing. Callers run initialize first, then setSettings and
    /// setControllingPlayers, before the first Update or Draw. Update reads settings and both
    /// gamepad indices on every frame.
    /// </summary>
    class Multiplayer_Level
    {

        #region Fields

        /// <summary>
        /// In trial mode, changeLevelTo sets endOfTrialMode when the requested level index is this
        /// value or higher. Update uses a literal 2 for its own trial check, and advanceToNextLevel
        /// stops from level index 1 onward.
        /// </summary>
        private const int numberOfTrialLevels = 2;

        private const int aNewTaxiCosts = 250000; // this is equal to 250 000 real money
        /// <summary>
        /// Counts the levels started in the current run, beginning at 1. advanceToNextLevel raises
        /// it and compares it with levelList.Count to detect that every level has been played.
        /// </summary>
        private int nrOfPlayedLevels = 1;
        private int startingLevel = 1;

        private Game myGame;
        
        /// <summary>
        /// Shared text renderer for all HUD and end-screen text. Its fonts are registered in
        /// initialize and selected by the levelFontNumbers values.
        /// </summary>
        private GalteNix.ALTANIA_XNA_TTF textWriter;

        /// <summary>
        /// Holds one LevelAssets per line of the level list file, in file order, so a list index is
        /// the level number stored in activeLevel.
        /// </summary>
        private List<LevelAssets> levelList;
        /// <summary>
        /// Customers on the active level: waiting, riding or already delivered. Removals shift the
        /// indices, so taxis keep a customer ID and look up the current index with
        /// getCustomerNrByID.
        /// </summary>
        private List<Customer> customerList;
        private Settings settings;

        /// <summary>
        /// Player 1's data. initialize creates it with isFirstPlayer set to true, and that flag
        /// decides pickup priority and which taxi a riding customer is drawn with.
        /// </summary>
        public Multiplayer_PlayerData multiplayer_PlayerData1;
        public Multiplayer_PlayerData multiplayer_PlayerData2;

        /// <summary>
        /// Zero-based index into levelList of the level being played. The HUD shows it plus one.
        /// </summary>
        private int activeLevel;

        /// <summary>
        /// Milliseconds added up since the last spawn, compared against randomTimeForNewCustomer in
        /// timedAddNewCustomer.
        /// </summary>
        private double lastTimeANewCustomerCame;
        /// <summary>
        /// Random.Next excludes its upper bound, so spawn delays fall between 4000 and 9999 ms.
        /// </summary>
        private static int newCustomerMinTime = 4000;
        private static int newCustomerMaxTime = 10000;
        /// <summary>
        /// Current spawn delay in milliseconds. Zero or less means no delay has been drawn yet, so
        /// timedAddNewCustomer draws one.
        /// </summary>
        private int randomTimeForNewCustomer;

        /// <summary>
        /// While true, Update returns at once. setPause sets it together with both taxis' pause
        /// flags.
        /// </summary>
        private bool pause;
        /// <summary>
        /// Set by ExecuteAndDrawLevelLimitations when an end-of-level screen is shown, and read
        /// through isFinished/getLevelFinished. startLevel and advanceToNextLevel clear it.
        /// </summary>
        private bool levelFinished;
        private List<string> levelNameList;
        private bool debugMode;
        private bool gameOver;

        PlayerIndex controllingPlayer1;
        /// <summary>
        /// Player 2 reads gamepad Four until setControllingPlayers assigns the real index.
        /// </summary>
        PlayerIndex controllingPlayer2 = PlayerIndex.Four;

        private bool endOfTrialMode;

        KeyboardState previousKeyboardState;
        KeyboardState actualKeyboardState;

        private bool PlayedThroughAllLevels;

        private Texture2D fontBackground;
        private Vector2 fontBackgroundPosition;

        private Texture2D playedThroughGameTexture;
        
        private bool isPlayingWithKeyboard;

        /// <summary>
        /// HUD slots for the goal lines, chosen by goalCounter in ExecuteAndDrawLevelLimitations.
        /// Player 2's line in each slot is drawn 20 pixels below player 1's.
        /// </summary>
        private int[] limitPositionX = new int[3] { 250, 410, 505 };
        private int[] limitPositionY = new int[3] { 52, 52, 52 };

        private float hud_top_textSize = 0.9f;

        private int showHelpTime = 90000;
        private int reallyShowHelpTime;

        private int wreckingTimer = 85000;

        /// <summary>
        /// Last collision type reported while the taxi was intact: 0 to 3 from IntersectPixels,
        /// changed to 4 or 5 when a landing contact leaves the taxi wrecked. Both players share it.
        /// Update sets it to 0 when a wreck is recalled.
        /// </summary>
        private int showCollisionIndicator;

        private bool adjustedMoneyToDifficulty;

        /// <summary>
        /// Milliseconds of loading screen before a level becomes playable. Update counts it down
        /// and skips gameplay, Draw shows the loading screen while it is positive, and reset sets
        /// it back to 2500.
        /// </summary>
        private double newLevelTimer = 2500;

        /// <summary>
        /// Carries the part of a second not yet added to the absolute play time in settings.
        /// </summary>
        private double levelPlayTime;

        private Texture2D loadingBackground;

        /// <summary>
        /// These lists point at the active level's collision objects; startLevel refreshes them
        /// after reloading the level data. checkCollision tests them in this order: platforms,
        /// obstacles, borders, movables, then the HUD.
        /// </summary>
        private List<Platform> platformList;
        private List<Obstacle> obstacleList;
        private List<Border> borderList;
        private List<Movable> movableList;
        private Obstacle hud;

        /// <summary>
        /// Makes sure levelsWon goes up only once per level, because the end screen that awards the
        /// win is redrawn every frame. advanceToNextLevel clears it.
        /// </summary>
        private bool winnerChosenForThisLevel;

        private double frameDrop;

        public enum Difficulty
        {
            Easy,
            Normal,
            Ultra
        };

        /// <summary>
        /// These values follow the order in which initialize registers fonts: Font1 first, then
        /// LevelOver, then xboxControllerSpriteFont.
        /// </summary>
        private enum levelFontNumbers
        {
            Standard = 0,
            Big = 1,
            XboxController = 2,
        }
        #endregion

        #region methods taking action on objects in the level

        public void setIsPlayingWithKeyboard(bool b)
        {
            isPlayingWithKeyboard = b;
        }

        private bool active;
        public bool isActive()
        {
            return active;
        }

        public void setActive(bool b)
        {
            active = b;
        }

        public void setTaxiLandingGear(bool lg, Multiplayer_PlayerData playerData)
        {
            playerData.taxi.setStandardLandingGearUp(lg);
        }

        public Vector2 getTaxiPosition(Multiplayer_PlayerData playerData)
        {
            return playerData.taxi.getPosition();
        }
        /// <summary>
        /// Sets the taxi's start position, not its current one; the taxi uses it when started or
        /// reset.
        /// </summary>
        public void setTaxiPosition(Vector2 pos, Multiplayer_PlayerData playerData)
        {
            playerData.taxi.setStartPosition(pos);
        }


        /// <summary>
        /// Last customer ID handed out. It is pre-incremented before use, so after initialize or
        /// reset the first customer gets ID 0.
        /// </summary>
        private int customerCounter = -1;

        /// <summary>
        /// Length of the duel. advanceToNextLevel ends the session once either player's levelsWon
        /// reaches this number.
        /// </summary>
        private int nrOfDuelLevels;
        private bool showDuelResult;

        public void setNrOfDuelLevels(int nr)
        {
            nrOfDuelLevels = nr;
        }



        public Difficulty difficulty;
        /// <summary>
        /// Applies the chosen difficulty, so levelList and both player data objects must already
        /// exist, which means initialize must have run. Gravity is written to every level.
        /// startLevel later sets the active level's gravity back to 0.16 before copying it to the
        /// taxis.
        /// </summary>
        public void setDifficulty(Difficulty d)
        {
            difficulty = d;

            switch (difficulty)
            {
                case Difficulty.Easy:
                    {
                        // The taxi difficulty calls sit inside the level loop, so they repeat once
                        // per level with the same arguments. With no levels they would not run,
                        // but initialize throws before that can happen.
                        for (int i = 0; i < levelList.Count; i++)
                        {
                            levelList[i].setGravity(0.15f);
                            multiplayer_PlayerData1.taxi.setDifficultyEasy();
                            multiplayer_PlayerData2.taxi.setDifficultyEasy();

                        }
                        break;
                    }
                case Difficulty.Normal:
                    {
                        for (int i = 0; i < levelList.Count; i++)
                        {
                            levelList[i].setGravity(0.2f);
                            multiplayer_PlayerData1.taxi.setDifficultyNormal();
                            multiplayer_PlayerData2.taxi.setDifficultyNormal();
                        }
                        break;
                    }
                case Difficulty.Ultra:
                    {
                        for (int i = 0; i < levelList.Count; i++)
                        {
                            levelList[i].setGravity(0.24f);
                            multiplayer_PlayerData1.taxi.setDifficultyUltra();
                            multiplayer_PlayerData2.taxi.setDifficultyUltra();
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Creates both players' data, loads the level names and one LevelAssets per name, sets up
        /// the fonts, and starts level 0. It then loads the background textures used by the end,
        /// loading and wreck screens. The order matters: startLevel needs levelList and both taxis
        /// to exist.
        /// </summary>
        public void initialize(Game g, SoundFx sfx)
        {
            myGame = g;

            customerCounter = -1;

            debugMode = false;

            multiplayer_PlayerData1 = new Multiplayer_PlayerData();
            // The boolean marks which of the two is the first player. Pickup priority and customer
            // drawing depend on it.
            multiplayer_PlayerData1.Initialize(myGame, true, sfx);

            multiplayer_PlayerData2 = new Multiplayer_PlayerData();
            multiplayer_PlayerData2.Initialize(myGame, false, sfx);


            levelNameList = new List<string>();

            // The level list file lives under the title's content folder. saveLevelNameList writes
            // the same path.
            string path = Path.Combine(StorageContainer.TitleLocation, "Content/Level/Levels.n1crt");

            StreamReader sr = new StreamReader(path);

            // Each line of the file is read as one level name, and its position in the file
            // becomes the level's number.
            while (sr.EndOfStream == false)
            {
                levelNameList.Add(sr.ReadLine());
            }
            sr.Close();

            levelList = new List<LevelAssets>();

            for (int i = 0; i < levelNameList.Count; i++)
            {
                levelList.Add(new LevelAssets());
                levelList[i].Initialize(myGame, levelNameList[i]);
                // Every level starts at gravity 0.16 with the two-player HUD layout; setDifficulty
                // can overwrite the gravity afterwards.
                levelList[i].setGravity(0.16f);
                levelList[i].setMultiplayerHud(true);
            }

            // The check runs after the loop: an empty level file produces an empty list here and
            // then this exception.
            if (levelNameList.Count == 0)
            {
                throw new Exception("Exception: No Levels found");
            }


            activeLevel = 0;

            pause = false;
            levelFinished = false;

            customerList = new List<Customer>();
            customerList.Clear();

            textWriter = new GalteNix.ALTANIA_XNA_TTF();
            textWriter.Initialize(myGame, "Font1");

            textWriter.addFont("LevelOver");
            textWriter.addFont("xboxControllerSpriteFont");

            // A fresh GameTime has zero elapsed and total time, so the customer spawned inside
            // startLevel does not advance any timer.
            startLevel(activeLevel, new GameTime());

            lastTimeANewCustomerCame = 0;

            fontBackground = myGame.Content.Load<Texture2D>("graphics/font_background");
            fontBackgroundPosition.X = 200;
            fontBackgroundPosition.Y = 150;


            playedThroughGameTexture = myGame.Content.Load<Texture2D>("graphics/background_space");

            loadingBackground = myGame.Content.Load<Texture2D>("graphics/background_space");

            backgroundWrecked = myGame.Content.Load<Texture2D>("graphics/background_wrecked_multi");
            // The wreck prompt panels sit at the bottom of each player's half of the screen, x 90
            // for player 1 and x 417 for player 2.
            backgroundWreckedPos1 = new Vector2(90, 504);
            backgroundWreckedPos2 = new Vector2(417, 504);

        }

        public void setNames(string s, string s2)
        {
            multiplayer_PlayerData1.playerName = s ;
            multiplayer_PlayerData2.playerName = s2;
        }

        /// <summary>
        /// Update calls settings on every frame for play time and medals, so this must be called
        /// before the first Update. Both taxis get the same Settings object.
        /// </summary>
        public void setSettings(Settings s) 
        {
            settings = s;
            multiplayer_PlayerData1.taxi.setSettings(s);
            multiplayer_PlayerData2.taxi.setSettings(s);
        }

        /// <summary>
        /// Passes the flag to every current customer, every level and both taxis. Customers created
        /// later do not get it from this method.
        /// </summary>
        public void setDebugMode(bool d)
        {
            debugMode = d;

            for (int i = 0; i < customerList.Count; i++)
            {
                customerList[i].setDebugMode(debugMode);
            }
            for (int i = 0; i < levelList.Count; i++)
            {
                levelList[i].setDebugMode(debugMode);
            }
            multiplayer_PlayerData1.taxi.setDebugMode(debugMode);
            multiplayer_PlayerData2.taxi.setDebugMode(debugMode);
        }

        /// <summary>
        /// Adds the name to the in-memory list and rewrites the whole level list file from that
        /// list, one name per line. levelList itself is not extended.
        /// </summary>
        public void saveLevelNameList(string newLevelName)
        {
            levelNameList.Add(newLevelName);

            string path = Path.Combine(StorageContainer.TitleLocation, "Content/Level/Levels.n1crt");

            StreamWriter sw = new StreamWriter(path);

            for (int i = 0; i < levelNameList.Count; i++)
            {
                sw.WriteLine(levelNameList[i]);
            }
            sw.Close();
        }

        public List<LevelAssets> getLevelList()
        {
            return levelList;
        }

        /// <summary>
        /// Pausing the level also pauses both taxis, so their own updates stop too.
        /// </summary>
        public void setPause(bool input)
        {
            pause = input;

            multiplayer_PlayerData1.taxi.setPause(input);
            multiplayer_PlayerData2.taxi.setPause(input);
        }

        public int getNumberOfLevels()
        {
            return levelList.Count;
        }
        public int getActiveLevel()
        {
            return activeLevel;
        }

        /// <summary>
        /// Switches to another level: it resets the target level without a full reset, starts it,
        /// and applies its landing gear setting. Asking for the level that is already active does
        /// nothing at all.
        /// </summary>
        public void changeLevelTo(int levelNr, GameTime gameTime)
        {
            if (levelNr == activeLevel)
            {
                return; 
            }

            // An index past the end wraps to the first level; for example, with 5 levels a request
            // for 7 starts level 0.
            if (levelNr >= levelList.Count)
            {
                activeLevel = 0;
            }
            else
            {
                activeLevel = levelNr;
            }

            // reset has to come before startLevel: it clears customers, platforms and taxi state,
            // and startLevel then reloads the level data and spawns the first customer.
            reset(activeLevel, false);

            startLevel(activeLevel, gameTime);


            multiplayer_PlayerData1.taxi.setStandardLandingGearUp(levelList[activeLevel].getLandingGearUp());
            multiplayer_PlayerData2.taxi.setStandardLandingGearUp(levelList[activeLevel].getLandingGearUp());

            // The trial check uses the requested number, not the wrapped activeLevel, so a request
            // past the end still counts as beyond the trial.
            if (levelNr >= numberOfTrialLevels)
            {
                if (Guide.IsTrialMode == true)
                {
                    endOfTrialMode = true;
                }
            }

        }

        /// <summary>
        /// Time-stamps each delivered customer the first time it is seen happy, and removes it once
        /// 2500 ms of game time have passed since that stamp.
        /// </summary>
        public void searchForHappyCustomers(GameTime gameTime)
        {
            for (int i = 0; i < customerList.Count; i++)
            {
                // A happySince of zero or less means the delivery time has not been stamped yet.
                if (customerList[i].getIsHappy() == true && customerList[i].getHappySince() <= 0)
                {
                    customerList[i].setHappySince(gameTime.TotalGameTime.TotalMilliseconds); 
                }

                if (customerList[i].getIsHappy() == true)
                { 
                    // Example: stamped at 10000 ms; at 12500 ms the difference is -2500, so the
                    // customer is removed.
                    if ((customerList[i].getHappySince() - gameTime.TotalGameTime.TotalMilliseconds) <= -2500)
                    {

                        customerList.RemoveAt(i);
                    }
                }
            }


        }

        /// <summary>
        /// Spawns a customer whenever the accumulated elapsed time exceeds a random delay, then
        /// draws a new delay.
        /// </summary>
        public void timedAddNewCustomer(GameTime gameTime)
        {
            if (randomTimeForNewCustomer <= 0)
            {
                Random randomSeed = new Random();
                randomTimeForNewCustomer = randomSeed.Next(newCustomerMinTime, newCustomerMaxTime);
            }

            // Example: with a delay of 6000 ms and 16 ms frames, the total reaches 6000 after 375
            // frames, which is not above the delay, and 6016 on frame 376, which triggers the
            // spawn.
            lastTimeANewCustomerCame += gameTime.ElapsedGameTime.TotalMilliseconds;
            if (lastTimeANewCustomerCame > randomTimeForNewCustomer)
            {
                lastTimeANewCustomerCame = 0;
                // The timer restarts even when addNewCustomerToList finds no free platform, so the
                // next try waits a whole new delay.
                addNewCustomerToList(gameTime); // add a new customer to list

                Random randomSeed2 = new Random();
                randomTimeForNewCustomer = randomSeed2.Next(newCustomerMinTime, newCustomerMaxTime);
            }
        }

        /// <summary>
        /// Linear search by customer ID, returning the current index in customerList, or -1 when no
        /// customer has that ID.
        /// </summary>
        public int getCustomerNrByID(int id)
        {
            for (int i = 0; i < customerList.Count; i++)
            {
                if (customerList[i].getCustomerID() == id)
                {
                    return i;
                }
            }
            return -1;
        }


        /// <summary>
        /// Handles a safe landing on platform platformNr. It first delivers the taxi's passenger if
        /// this is their goal, then, if the taxi is empty, lets a customer waiting here get in.
        /// Both can happen on the same landing.
        /// </summary>
        public void landedSafelyOnPlatform(int platformNr, Multiplayer_PlayerData playerData)
        {
            if (playerData.taxi.getCustomerInTaxi() != -1)
            {
                // The taxi stores the customer ID, so it is mapped to the current index in the
                // list first.
                int customerNr = getCustomerNrByID(playerData.taxi.getCustomerInTaxi());

                if (customerList[customerNr].getGoalPlatformNr() == platformNr)
                {
                    // The passenger leaves the taxi at the taxi's position and becomes happy;
                    // searchForHappyCustomers removes them 2500 ms later.
                    customerList[customerNr].setSitsInTaxi(false, playerData.isFirstPlayer);
                    customerList[customerNr].setPosition(playerData.taxi.getPosition());
                    customerList[customerNr].setIsHappy(true);
                        playerData.taxi.addMoney(customerList[customerNr].getMoney());
                        // The passenger's spawn platform stays marked as unavailable while they
                        // wait and ride. Freeing it here lets addNewCustomerToList use that
                        // platform again.
                        levelList[activeLevel].getPlatformList()[customerList[customerNr].getSpawnPlatformNr()].setToFreeForCustomer();
                        playerData.totalDrivenCustomers++;
                        playerData.drivenCustomers++;
                        // Setting the taxi's customer to -1 marks it empty, which lets the pickup
                        // block below run within this same landing.
                        playerData.taxi.setCustomerInTaxi(-1);
                        playerData.taxi.setPlayThankYouSound();
                }
            }





            // Pickup. A platform that is free for customers has nobody waiting on it, so there is
            // nothing to pick up.
            if (playerData.taxi.getCustomerInTaxi() == -1)  // taxi is empty
            {
                // no customers waiting on this platform, returning
                if (levelList[activeLevel].getPlatformList()[platformNr].isFreeForCustomer() == true)
                {
                    // no customers waiting on this platform, returning
                    return;
                }

                // Takes the first customer on the list who spawned on this platform and is not yet
                // delivered.
                for (int i = 0; i < customerList.Count; i++)
                {
                    if (customerList[i].getSpawnPlatformNr() == platformNr && !customerList[i].getIsHappy())
                    {
                        // The waiting customer has already boarded one of the taxis, so nobody
                        // else is left to pick up.
                        if (customerList[i].sitsInTaxi == true )
                        {
                            // people sits in taxi already, returning
                            return;
                        }

                        // When both taxis are on the platform, the one whose recorded landing time
                        // is earlier gets the customer. A negative time counts as not landed
                        // there; resetSetToPlatform clears it on any frame without a landing
                        // contact.
                        if (playerData.isFirstPlayer)
                        {
                            //player 2 was here before
                            if (multiplayer_PlayerData2.getPlatformTime(platformNr) >= 0
                                && multiplayer_PlayerData2.getPlatformTime(platformNr) < multiplayer_PlayerData1.getPlatformTime(platformNr))
                            {
                                // player 2 was here before
                                return;
                            }
                        }
                        else
                        {
                            //player 1 was here before
                            if (multiplayer_PlayerData1.getPlatformTime(platformNr) >= 0
                                && multiplayer_PlayerData1.getPlatformTime(platformNr) < multiplayer_PlayerData2.getPlatformTime(platformNr))
                            {
                                // player 1 was here before
                                return;
                            }
                        }

                        // taxi is on platform and empty and customers waiting therefore they get in and we note this in the list
                        customerList[i].setSitsInTaxi(true, playerData.isFirstPlayer);
                        // The taxi keeps the customer's ID and goal platform, which the delivery
                        // check above uses on later landings.
                        playerData.taxi.setCustomerInTaxi(customerList[i].getCustomerID());
                        playerData.taxi.setGoalPlatform(customerList[i].getGoalPlatformNr());

                        playerData.taxi.setPlayPassengerInSound(true);
                        break;
                    }
                }
            }
        }


        /// <summary>
        /// Removes the customer riding in this player's taxi, frees that customer's spawn platform,
        /// empties the taxi and counts the loss. It does nothing when the taxi is empty or the ID
        /// is not in the list, so calling it every frame while wrecked removes the passenger only
        /// once.
        /// </summary>
        public void killCustomer(int customerID, Multiplayer_PlayerData playerData)
        {
            int customerNr = getCustomerNrByID(customerID);
            if (playerData.taxi.getCustomerInTaxi() != -1 && customerNr >= 0 && customerList.Count >= 1)
            {
                levelList[activeLevel].getPlatformList()[customerList[customerNr].getSpawnPlatformNr()].setToFreeForCustomer();
                customerList.RemoveAt(customerNr);
                playerData.taxi.setCustomerInTaxi(-1);
                playerData.killedCustomers++;
            }
        }


        /// <summary>
        /// Acts on a collision type from IntersectPixels: 0 for none, 1 for overlap only above the
        /// bottom three rows, 2 for overlap in the bottom band without two separate contact points,
        /// 3 for two contact points more than 10 columns apart in that band. objectNr is an index
        /// into whichever list produced the hit and counts as a platform number only when
        /// withPlatform is true.
        /// </summary>
        public void checkCollisionType(int collisionType, bool withPlatform, int objectNr, Multiplayer_PlayerData playerData, GameTime gameTime)
        {
            // The indicator is checked before the taxi processes the collision and keeps its last
            // value while the taxi is wrecked.
            if (playerData.taxi.isWrecked() == false)
            {
                showCollisionIndicator = collisionType;
            }

            switch (collisionType)
            {
                case 0: // no Collision
                    {
                        // Any frame without a contact clears the player's platform landing record,
                        // so the pickup priority only counts a taxi that is still standing on the
                        // platform.
                        playerData.taxi.collisionOccurred(false, false);
                        playerData.resetSetToPlatform();
                        break;
                    }
                case 1: // Hitting the shuttle in the cockpit
                    {
                        // taxi got image wreck and loses GameController functionality
                        playerData.taxi.collisionOccurred(true, false);
                        playerData.resetSetToPlatform();
                        break;
                    }
                case 2://Crashing into something
                    {
                        // WRECKED !! taxi got image wreck and loses GameController functionality
                        // text is shown
                        // color is red

                        playerData.taxi.collisionOccurred(true, false);
                        playerData.resetSetToPlatform();
                        break;
                    }
                case 3: //Landing Gear has touched something
                    {
                        // A landing gear contact. The taxi decides from its own state whether this
                        // landing wrecks it, which the next check reads back.
                        playerData.taxi.collisionOccurred(true, true);

                        

                        if (playerData.taxi.isWrecked() == false)
                        {
                            playerData.taxi.setPlayLandingSound(true);
                            
                            // Only vertical speeds above 0.05 vibrate the pad. For example, a
                            // speed of 0.5 gives Convert.ToInt16(200), so 200.
                            if (Math.Abs(playerData.taxi.getSpeed().Y) > 0.05f)
                            {
                                playerData.taxi.setGamePadVibration(Convert.ToInt16((Math.Abs(playerData.taxi.getSpeed().Y)) * 400));
                            }

                            if (withPlatform)
                            {

                                // Records when this player landed on the platform.
                                // landedSafelyOnPlatform compares these times to decide who gets a
                                // waiting customer.
                                playerData.setToPlaform(objectNr, gameTime.TotalGameTime.TotalMilliseconds);

                                //check if on right platform and customer is in taxi
                                landedSafelyOnPlatform(objectNr, playerData);
                            }
                        }
                        else
                        {
                            // Reached when the contact left the taxi wrecked. An indicator still
                            // at 3 becomes 5 with the landing gear up or 4 with it down.
                            if (playerData.taxi.getLandingGearUp() == true)
                            {
                                // soft landing, showCollision Nr that landingGearHasBeenCrashedIntoSomething
                                if (showCollisionIndicator == 3)
                                {
                                    showCollisionIndicator = 5;
                                }
                            }
                            else
                            {
                                // hard landing
                                if (showCollisionIndicator == 3)
                                {
                                    showCollisionIndicator = 4;
                                }

                            }
                        }


                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }


        /// <summary>
        /// Spawns a customer on a free platform with a different random goal platform and a random
        /// fare, and places them on the platform's surface. It returns false and adds nobody when
        /// the level has fewer than two platforms or every platform is occupied.
        /// </summary>
        public bool addNewCustomerToList(GameTime gameTime)
        {
            // Adds this frame's elapsed time to the spawn timer. When called from
            // timedAddNewCustomer right after it was set to 0, the next wait therefore starts one
            // frame ahead.
            lastTimeANewCustomerCame += gameTime.ElapsedGameTime.TotalMilliseconds; // time since last time a customer came

            int firstPlatformState = 0;

            Random randomSeed = new Random();
            int platformCount = levelList[activeLevel].getPlatformList().Count;

            // Spawn and goal must be different platforms, which needs at least two platforms.
            if (platformCount < 2)
            {
                return false;
            }

            // A random platform is tried first; if it is occupied, the loop below walks forward
            // from it.
            firstPlatformState = randomSeed.Next(platformCount);

            bool platformFound = false;
            if (levelList[activeLevel].getPlatformList()[firstPlatformState].isFreeForCustomer() == true)
            {
                // Marks the spawn platform as occupied; delivery or killCustomer frees it again.
                levelList[activeLevel].getPlatformList()[firstPlatformState].setPlatformToNotAvailable();
                platformFound = true;
            }
            else
            {
                // Walks forward with wraparound for platformCount steps. For example, with 4
                // platforms starting at 2 it checks 3, 0, 1, then 2 again.
                for (int i = 0; i < platformCount; i++)
                {
                    firstPlatformState = firstPlatformState + 1;
                    if (firstPlatformState > platformCount - 1)
                    {
                        firstPlatformState = 0;
                    }
                    if (levelList[activeLevel].getPlatformList()[firstPlatformState].isFreeForCustomer() == true)
                    {
                        levelList[activeLevel].getPlatformList()[firstPlatformState].setPlatformToNotAvailable();
                        platformFound = true;
                        break;
                    }
                }
            }
            if (platformFound == false)
            {
                return false;
            }

            customerList.Add(new Customer());
            // Pre-increment, so IDs run 0, 1, 2 and so on from the last reset.
            customerList[customerList.Count-1].Initialize(myGame, ++customerCounter);
            customerList[customerList.Count-1].setSpawnPlatformNr(firstPlatformState);
            customerList[customerList.Count-1].setGoalPlatformNr(randomSeed.Next(platformCount));


            // A goal equal to the spawn platform moves to the next platform, wrapping around. For
            // example, with 4 platforms, spawn 3 and goal 3 becomes goal 0.
            if (customerList[customerList.Count - 1].getSpawnPlatformNr() == customerList[customerList.Count - 1].getGoalPlatformNr())
            {

                int secondPlatformState = customerList[customerList.Count - 1].getGoalPlatformNr() + 1;
                if (secondPlatformState >= platformCount)
                {
                    secondPlatformState = 0;
                }
                customerList[customerList.Count - 1].setGoalPlatformNr(secondPlatformState);
            }

            // The fare is 15000 to 19999 money units. The HUD and the goal checks show and compare
            // money in thousands, so 17500 counts as 17.5.
            customerList[customerList.Count - 1].setMoney(randomSeed.Next(15000, 20000));





            // Puts the new customer, the last one in the list, on the chosen spawn platform.
            placeCustomer(customerList.Count - 1, firstPlatformState);

            return true;
        }



        /// <summary>
        /// Places a customer on the platform's surface. It scans the platform texture row by row
        /// for the first opaque pixel at column 10 or more that starts a run of 15 opaque pixels
        /// fitting inside the width. If no pixel qualifies, the method returns without setting a
        /// position.
        /// </summary>
        public void placeCustomer(int CustomerNr, int platformNr)
        {
            int platformWidth = 15;
            int rightBorder = 10;
            Vector2 position = Vector2.Zero;

            // Texture data is read row by row, with the collision rectangle's width as the row
            // length, so a pixel's index is row times width plus column.
            Color[] textureData = levelList[activeLevel].getPlatformList()[platformNr].getTextureData();

            Random randomNumberForScatter = new Random();


            bool platformLongEnough = false;

            int textureHeigt = levelList[activeLevel].getPlatformList()[platformNr].getCollisionRectangle().Height;
            int textureWidth = levelList[activeLevel].getPlatformList()[platformNr].getCollisionRectangle().Width;

            for (int row = 0; row < textureHeigt; row++)
            {
                for (int coloum = 0; coloum < textureWidth; coloum++)
                {
                    if (textureData[row * (textureWidth) + coloum].A != 0)
                    {
                        platformLongEnough = true;
                        // Any transparent pixel in the next 15 columns, a run that would overflow
                        // the row, or a start column below 10 rejects this starting pixel.
                        for (int i = 0; i < platformWidth; i++)
                        {
                            if (coloum + platformWidth > textureWidth)
                            {
                                platformLongEnough = false;
                            }
                            if (coloum - rightBorder < 0)
                            {
                                platformLongEnough = false;
                            }
                            if (textureData[(row * (textureWidth) + (coloum + i))].A == 0)
                            {
                                platformLongEnough = false;
                            }

                        }

                        if (platformLongEnough)
                        {
                            coloum = coloum % levelList[activeLevel].getPlatformList()[platformNr].getCollisionRectangle().Width;
                            // Texture column plus the platform's screen X. For example, a run
                            // found at column 10 on a platform at x 300 puts the customer at x
                            // 310.
                            position.X = coloum + levelList[activeLevel].getPlatformList()[platformNr].getPosition().X;


                            // Aligns the customer's bottom edge with the platform's first opaque
                            // row. For example, platform y 400, row 5 and customer height 30 give
                            // y 376, so the customer covers rows 376 to 405.
                            position.Y = row + 1 + levelList[activeLevel].getPlatformList()[platformNr].getPosition().Y - customerList[CustomerNr].getCollisionRectangle().Height;




                           

                            customerList[CustomerNr].setPosition(position);
                            return;
                        }
                    }
                    
                }
            }
        }


        /// <summary>
        /// Tests one taxi against every collidable object of the active level, stopping at the
        /// first overlap and passing its type to checkCollisionType. When nothing overlaps, it
        /// still calls checkCollisionType with type 0 so that the taxi and the platform landing
        /// record are updated.
        /// </summary>
        public void checkCollision(Multiplayer_PlayerData playerData, GameTime gameTime)
        {
            
            int tempCollision = 0;
            for (int i = 0; i < platformList.Count; i++)
            {
                tempCollision = IntersectPixels(playerData.taxi.getCollisionRectangle(), playerData.taxi.getTextureData(), platformList[i].getCollisionRectangle(), platformList[i].getTextureData());
                if (tempCollision != 0)
                {
                    checkCollisionType(tempCollision, true, i, playerData, gameTime);
                    return;
                }
            }
            for (int i = 0; i < obstacleList.Count; i++)
            {
                tempCollision = IntersectPixels(playerData.taxi.getCollisionRectangle(), playerData.taxi.getTextureData(), obstacleList[i].getCollisionRectangle(), obstacleList[i].getTextureData());
                if (tempCollision != 0)
                {
                    checkCollisionType(tempCollision, false, i, playerData, gameTime);
                    return;
                }
            }
            for (int i = 0; i < borderList.Count; i++)
            {
                tempCollision = IntersectPixels(playerData.taxi.getCollisionRectangle(), playerData.taxi.getTextureData(), borderList[i].getCollisionRectangle(), borderList[i].getTextureData());
                if (tempCollision != 0)
                {
                    checkCollisionType(tempCollision, false, i, playerData, gameTime);
                    return;
                }
            }
            for (int i = 0; i < movableList.Count; i++)
            {
                tempCollision = IntersectPixels(playerData.taxi.getCollisionRectangle(), playerData.taxi.getTextureData(), movableList[i].getCollisionRectangle(), movableList[i].getTextureData());
                if (tempCollision != 0)
                {
                    checkCollisionType(tempCollision, false, i, playerData, gameTime);
                    return;

                }
            }

            // The HUD counts as a solid obstacle, reported with object number 0.
            tempCollision = IntersectPixels(playerData.taxi.getCollisionRectangle(), playerData.taxi.getTextureData(), hud.getCollisionRectangle(), hud.getTextureData());
            if (tempCollision != 0)
            {
                checkCollisionType(tempCollision, false, 0, playerData, gameTime);
                return;
            }

            checkCollisionType(tempCollision, false, -1, playerData, gameTime);

        }

        /// <summary>
        /// Overload for callers that do not need the contact point.
        /// </summary>
        static int IntersectPixels(Rectangle rectangleA, Color[] dataA, Rectangle rectangleB, Color[] dataB)
        {
             Vector2 col = new Vector2();
             return IntersectPixels(rectangleA, dataA, rectangleB, dataB, out col);
        }
        /// <summary>
        /// Pixel-precise overlap test between two sprites whose colour arrays match their
        /// rectangles in size. Overlapping opaque pixels in the bottom three rows of the
        /// intersection count as ground contacts, and any others as body hits. The result is 3 for
        /// two ground contacts more than 10 columns apart, then 2 for any ground contact, then 1
        /// for body hits only, else 0.
        /// </summary>
        static int IntersectPixels(Rectangle rectangleA, Color[] dataA, Rectangle rectangleB, Color[] dataB, out Vector2 collisionPosition )
        {
            // Find the bounds of the rectangle intersection
            int top = Math.Max(rectangleA.Top, rectangleB.Top);
            // These bounds give the rectangle where the two sprites overlap. If they do not
            // overlap, the loops below run zero times and the method returns 0.
            int bottom = Math.Min(rectangleA.Bottom, rectangleB.Bottom);
            int left = Math.Max(rectangleA.Left, rectangleB.Left);
            int right = Math.Min(rectangleA.Right, rectangleB.Right);
            bool softCollisionOccured = false;
            bool normalCollisionOccured = false;
            int colOld = -1;

            
            collisionPosition = Vector2.Zero;

            // Check every point within the intersection bounds
            for (int y = top; y < bottom; y++)
            {
                // Screen coordinates are turned into each sprite's local pixel index: x minus the
                // sprite's left edge, plus y minus its top edge times its width.
                for (int x = left; x < right; x++)
                {
                    // Get the color of both pixels at this point
                    Color colorA = dataA[(x - rectangleA.Left) +
                                         (y - rectangleA.Top) * rectangleA.Width];
                    Color colorB = dataB[(x - rectangleB.Left) +
                                         (y - rectangleB.Top) * rectangleB.Width];

                    // If both pixels are not completely transparent,
                    if (colorA.A != 0 && colorB.A != 0)
                    {
                        // The bottom band is the last three rows of the intersection. For example,
                        // with a bottom of 140, rows 137 to 139 are in the band.
                        if (y + 3 >= bottom)
                        {
                            softCollisionOccured = true;
                            // colOld holds the column of the previous ground contact in scan order
                            // and carries over between rows.
                            if (colOld != -1)
                            {
                                // Example: ground contacts at x 105 and then x 120 are 15 columns
                                // apart, so the result is 3 and the scan stops.
                                if (x - colOld > 10)
                                {
                                    collisionPosition.X = x;
                                    collisionPosition.Y= y;
                                    return 3;
                                }

                            }
                            colOld = x;  
                        }
                        else  
                        { // then a normal collision has occured
                            // A body hit does not stop the scan, so a later ground contact can
                            // still raise the result to 2 or 3.
                            collisionPosition.X = x;
                            collisionPosition.Y= y;
                            normalCollisionOccured = true;
                        }

                    }
                }
            }

            // Ground contact takes precedence: any contact in the bottom band returns 2 even if
            // body hits were also found.
            if (softCollisionOccured)
            {
                return 2;
            }
            if (normalCollisionOccured)
            {
                return 1;
            }

            //no collision occured at all
            return 0;
        }

        

        #endregion
        #region getters and setters

        /// <summary>
        /// The score is the taxi's total money, not just this shift's.
        /// </summary>
        public float getScore(Multiplayer_PlayerData playerData)
        {
            return playerData.taxi.getMoneyComplete();
        }
        public int getNrOfPlayedLevels()
        {
            return nrOfPlayedLevels;
        }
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
        /// Binds each taxi to its gamepad. It also starts player 1's opening sound and gives player
        /// 2's taxi colour 1 so the two taxis look different.
        /// </summary>
        public void setControllingPlayers(PlayerIndex cp, PlayerIndex cp2)
        {
            controllingPlayer1 = cp;
            controllingPlayer2 = cp2;
            multiplayer_PlayerData1.taxi.setControllingPlayer(cp);
            multiplayer_PlayerData2.taxi.setControllingPlayer(cp2);

            multiplayer_PlayerData1.taxi.playOpeningSound();
            multiplayer_PlayerData2.taxi.changeTaxiColor(1);

            multiplayer_PlayerData1.playerIndex = cp;
            multiplayer_PlayerData2.playerIndex = cp2;
        }

        

        public bool isFinished()
        {
            return levelFinished;
        }
        /// <summary>
        /// True only when both taxis are at zero lives or below.
        /// </summary>
        public bool bothPlayersLostAllLifes()
        {
            if (multiplayer_PlayerData1.taxi.lifes <= 0 && multiplayer_PlayerData2.taxi.lifes <= 0)
            {
                return true;
            }
            return false;
        }
        #endregion
        #region update

        /// <summary>
        /// Advances one frame of play. Nothing happens while paused, while a trial is past its last
        /// level, or during the loading countdown. Otherwise it handles wreck recalls and early
        /// level ends from the gamepads, runs collisions before moving the taxis, updates customer
        /// spawning and removal, and adds to the play time used for medals.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            if (pause == true)
            {
                return;
            }

            // In trial mode, reaching level index 2 stops play and sets endOfTrialMode for the
            // caller.
            if (activeLevel >= 2)
            {
                 if (Guide.IsTrialMode == true)
                 {
                     {
                         endOfTrialMode = true;
                         setPause(true);
                         return;
                     }
                 }

            }


            // Counts down the loading screen using the Milliseconds part of the elapsed time.
            // Gameplay starts on the frame after it reaches zero or below.
            if (newLevelTimer > 0)
            {
                newLevelTimer -= gameTime.ElapsedGameTime.Milliseconds;
                return;
            }

            // player1 and 2 can reset themselves
            {
                // Y on a wrecked taxi recalls it: any passenger is lost, the collision indicator
                // clears, and wreckingTimer is set from level 0's remaining time minus 3000 ms.
                GamePadState gamepadState = GamePad.GetState(controllingPlayer1);
                if (gamepadState.Buttons.Y == ButtonState.Pressed && multiplayer_PlayerData1.taxi.isWrecked() == true)
                {
                    killCustomer(multiplayer_PlayerData1.taxi.getCustomerInTaxi(), multiplayer_PlayerData1);

                    multiplayer_PlayerData1.taxi.recallWreck();
                    showCollisionIndicator = 0;
                    wreckingTimer = levelList[0].getTimeRemaining() - 3000;
                }

            }
            {
                GamePadState gamepadState = GamePad.GetState(controllingPlayer2);
                if (gamepadState.Buttons.Y == ButtonState.Pressed && multiplayer_PlayerData2.taxi.isWrecked() == true)
                {

                    killCustomer(multiplayer_PlayerData2.taxi.getCustomerInTaxi(), multiplayer_PlayerData2);

                    multiplayer_PlayerData2.taxi.recallWreck();
                    showCollisionIndicator = 0;
                    wreckingTimer = levelList[0].getTimeRemaining() - 3000;
                }

            }

            //finish game if normal play goals are reached by one of the playersCollision
            {  //if a player has fulfilled his goals while the other playe  doesnt, the game hanngs as one player keeps playing, his callenge therefore seems unfulfillable
                // this if case therefore speeds up the game, ending it when a player has fulfilled his duty
                // whiole the other player has had the same amout of time to play, this is only fair, isn't it?
                GamePadState gamepadState = GamePad.GetState(controllingPlayer1);
                // A on either pad ends the level right away once someone has met both goals, as
                // long as the pressing player is the one who met them or both players are out of
                // lives.
                if (gamepadState.Buttons.A == ButtonState.Pressed && isLevelGoalFulfilled() == true)
                {
                    if (playerOneGoalFulfilled() || bothPlayersLostAllLifes())
                    {
                        levelList[activeLevel].setLevelTimeRemainingToZero();
                    }
                }
                if (GamePad.GetState(controllingPlayer2).Buttons.A == ButtonState.Pressed && isLevelGoalFulfilled() == true)
                {
                    if (playerTwoGoalFulfilled() || bothPlayersLostAllLifes())
                    {
                        levelList[activeLevel].setLevelTimeRemainingToZero();
                    }
                }
            }


            // Collisions are checked against the positions from the previous update, before the
            // taxis move this frame.
            checkCollision(multiplayer_PlayerData1, gameTime);
            checkCollision(multiplayer_PlayerData2, gameTime);


            // On frames flagged as running slowly, the taxis are not moved.
            if (gameTime.IsRunningSlowly == false)
            {
                multiplayer_PlayerData1.taxi.update(gameTime);
                multiplayer_PlayerData2.taxi.update(gameTime);
            }



            // Delivered customers are removed and new ones spawned before the remaining customers
            // are updated.
            searchForHappyCustomers(gameTime);
            timedAddNewCustomer(gameTime);

            for (int i = 0; i < customerList.Count; i++)
            {
                customerList[i].Update(gameTime);
            }

            // A wrecked taxi loses its passenger. killCustomer does nothing once the taxi is
            // empty, so this runs every frame without counting twice.
            if (multiplayer_PlayerData1.taxi.isWrecked() == true)
            {
                killCustomer(multiplayer_PlayerData1.taxi.getCustomerInTaxi(), multiplayer_PlayerData1);
            }
            if (multiplayer_PlayerData2.taxi.isWrecked() == true)
            {
                killCustomer(multiplayer_PlayerData2.taxi.getCustomerInTaxi(), multiplayer_PlayerData2);
            }

            // the following inscructions take care of the achievements
            {
                // Whole seconds go to the settings and the rest carries over. For example, 63
                // frames of 16 ms give 1008 ms, so 1 second is added and 8 ms are kept.
                levelPlayTime += gameTime.ElapsedGameTime.TotalMilliseconds;
                if (levelPlayTime > 1000)
                {
                    settings.increaseAbsolutePlayTime(1);
                    levelPlayTime -= 1000;
                }
                settings.medals.testForNewMedals(0,0,0,0f,0,gameTime,settings.getAbsolutePlayTime());
                settings.medals.testForNewMedals(0,0,0,0f,0,gameTime,settings.getAbsolutePlayTime());

            }
        }

        #endregion

        #region functions to manage levels Start,reset, goals

        /// <summary>
        /// Prepares a level for play. It reloads the level data, refreshes the collision lists,
        /// puts both taxis at the start position, starts them, spawns the first customer and
        /// extends the time limit by difficulty. Level data and collision lists come from
        /// activeLevel while positions and time use nr, so callers pass activeLevel as nr.
        /// </summary>
        public void startLevel(int nr, GameTime gameTime)
        {
            levelList[activeLevel].reloadLevelData();
            platformList = levelList[activeLevel].getPlatformList();
            obstacleList = levelList[activeLevel].getObstacleList();
            borderList = levelList[activeLevel].getBorderList();
            movableList = levelList[activeLevel].getMovableList();
            hud = levelList[activeLevel].getHud();
            // Sets gravity back to 0.16 for the active level, replacing any value from
            // setDifficulty, before it is copied to both taxis below.
            levelList[activeLevel].setGravity(0.16f);

            multiplayer_PlayerData1.taxi.stopOpeningSound();
            multiplayer_PlayerData2.taxi.stopOpeningSound();

            levelFinished = false;
            multiplayer_PlayerData1.taxi.setStartPosition(levelList[nr].getStartingPosition());
            multiplayer_PlayerData2.taxi.setStartPosition(levelList[nr].getStartingPosition());

            multiplayer_PlayerData1.taxi.setStandardLandingGearUp(levelList[nr].getLandingGearUp());
            multiplayer_PlayerData2.taxi.setStandardLandingGearUp(levelList[nr].getLandingGearUp());


            multiplayer_PlayerData1.taxi.start();
            multiplayer_PlayerData2.taxi.start();

            // Unpauses the level only. If the taxis were paused through setPause, their own pause
            // flags are not cleared here.
            pause = false;

            // Each level opens with one customer already waiting; later ones arrive through
            // timedAddNewCustomer.
            addNewCustomerToList(gameTime);

            multiplayer_PlayerData1.taxi.setStartLevelSound(true);
            multiplayer_PlayerData2.taxi.setStartLevelSound(true);

            multiplayer_PlayerData1.taxi.setGravity(levelList[activeLevel].getGravity());
            multiplayer_PlayerData2.taxi.setGravity(levelList[activeLevel].getGravity());

            // Passes the whole standard limit to increaseTimeLimit on Easy, half on Normal and
            // none on Ultra. For example, a 120000 ms standard limit gives 120000, 60000 or 0.
            switch (difficulty)
            {
                case Difficulty.Easy:
                    {
                        levelList[nr].increaseTimeLimit((int)(levelList[nr].getStandardLimit() * 1.0f));
                        break;
                    }
                case Difficulty.Normal:
                    {
                        levelList[nr].increaseTimeLimit((int)(levelList[nr].getStandardLimit() * 0.5f));
                        break;
                    }
                case Difficulty.Ultra:
                    {
                        levelList[nr].increaseTimeLimit((int)(levelList[nr].getStandardLimit() * 0.0f));
                        break;
                    }
            }



            
        }






        public bool getIsTaxiWrecked(Multiplayer_PlayerData playerData)
        {
            return playerData.taxi.isWrecked();
        }

        /// <summary>
        /// Resets a level and both players' per-level state. A full reset also clears the totals
        /// that span a whole run. Lives go back to 5 for both taxis, and the loading countdown
        /// restarts.
        /// </summary>
        public void reset(int levelNr, bool fullReset)
        {
            if (levelNr > levelList.Count)
            {
                return;
            }

            // Only a full reset clears delivered-customer totals, earnings toward a new taxi, the
            // played-level count, the trial flag and the one-time money adjustment.
            if (fullReset)
            {
                // only do this when the first level is reset, i.e. the game is reset to start again after having been finished

                multiplayer_PlayerData1.totalDrivenCustomers = 0;
                multiplayer_PlayerData2.totalDrivenCustomers = 0;
                nrOfPlayedLevels = 1;
                startingLevel = 1;
                endOfTrialMode = false;

                multiplayer_PlayerData1.earnedMoneyForNewTaxi = 0;
                multiplayer_PlayerData2.earnedMoneyForNewTaxi = 0;
                adjustedMoneyToDifficulty = false;
            }

            newLevelTimer = 2500;

            customerList.Clear();
            // Together with clearing customerList, this restarts customer IDs at 0 for the new
            // level.
            customerCounter = -1;

            multiplayer_PlayerData1.killedCustomers = 0;
            multiplayer_PlayerData2.killedCustomers = 0;

            multiplayer_PlayerData1.drivenCustomers = 0;
            multiplayer_PlayerData2.drivenCustomers = 0;


            multiplayer_PlayerData1.taxi.reset(fullReset);
            multiplayer_PlayerData2.taxi.reset(fullReset);

            // Every platform is reset before the level itself.
            for (int i = 0; i < levelList[levelNr].getPlatformList().Count; i++)
            {
                levelList[levelNr].getPlatformList()[i].reset();
            }
            levelList[levelNr].reset();



            gameOver = false;
            showCollisionIndicator = 0;

            // Both timers come from level 0, not from levelNr. Ultra uses the standard limit, the
            // other difficulties the current limit. For example, a limit of 90000 ms gives
            // showHelpTime 90000 and wreckingTimer 85000.
            switch (difficulty)
            {
                case Difficulty.Easy:
                    {
                        showHelpTime = levelList[0].getTimeLimit();
                        wreckingTimer = levelList[0].getTimeLimit() - 5000;
                        break;
                    }
                case Difficulty.Normal:
                    {
                        showHelpTime = levelList[0].getTimeLimit();
                        wreckingTimer = levelList[0].getTimeLimit() - 5000;
                        break;
                    }
                case Difficulty.Ultra:
                    {
                        showHelpTime = levelList[0].getStandardLimit();
                        wreckingTimer = levelList[0].getStandardLimit() - 5000;
                        break;
                    }
            }

            multiplayer_PlayerData1.taxi.lifes = 5;
            multiplayer_PlayerData2.taxi.lifes = 5;

        }

        #endregion

        public bool getGameOver()
        {
            return gameOver;
        }
        public bool getLevelFinished()
        {
            return levelFinished;
        }
        /// <summary>
        /// Returns the next level index, wrapping to 0 after the last. For example, with 3 levels,
        /// 2 gives 0.
        /// </summary>
        public int findNextLevel(int actualLevelNr)
        {

            actualLevelNr++;
            if (actualLevelNr >= levelList.Count)
            {
                return 0;
            }
            else
            {
                return actualLevelNr;
            }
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
        /// Moves on after a level ends. It refills lives and stops at the trial limit, at the end
        /// of all levels, or when the duel is decided. Otherwise it clears the finished level,
        /// picks the next one, unlocks it in settings, resets it and starts it.
        /// </summary>
        public void advanceToNextLevel(GameTime gameTime)
        {

            multiplayer_PlayerData1.taxi.lifes = 5;
            multiplayer_PlayerData2.taxi.lifes = 5;

            if (Guide.IsTrialMode == true)
            {
                // In trial mode only level indices 0 and 1 can be left normally; from index 1
                // onward this pauses play and sets endOfTrialMode.
                if (activeLevel >= 1)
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
            winnerChosenForThisLevel = false;
            levelFinished = false;
            nrOfPlayedLevels++;

            {
                // For example, with 4 levels, finishing the fourth raises the count to 5, which
                // ends the run. The count is then set back to 4 so it equals the number of levels
                // played.
                if (nrOfPlayedLevels > levelList.Count)
                {
                    PlayedThroughAllLevels = true;
                    gameOver = true;
                    setPause(true);
                    nrOfPlayedLevels--;
                    return;
                }

                // For example, with nrOfDuelLevels 3, a score of 3 to 1 ends the session and Draw
                // shows the duel result.
                if (multiplayer_PlayerData1.levelsWon >= nrOfDuelLevels || multiplayer_PlayerData2.levelsWon >= nrOfDuelLevels)
                {
                    showDuelResult = true;
                    gameOver = true;
                    setPause(true);
                    nrOfPlayedLevels--;
                    return;
                }
            }

            // The finished level's resources are cleared before activeLevel moves on.
            levelList[activeLevel].clear();
            activeLevel = findNextLevel(activeLevel);
            if (settings.isUnlocked(activeLevel) == false)
            {
                settings.unlockLevel(activeLevel);
            }
            reset(activeLevel, false);

            startLevel(activeLevel,  gameTime);

        }



        /// <summary>
        /// Draws the HUD goals and scores and decides how the level ends. It is called from Draw on
        /// every frame and also changes game state: it applies the one-time difficulty money bonus,
        /// awards a level win, sets levelFinished or gameOver, and pauses both taxis. It handles
        /// both players losing all lives, time running out without a goal met, and the end of a
        /// shift after a goal was met.
        /// </summary>
        public void ExecuteAndDrawLevelLimitations(GameTime gameTime, SpriteBatch spriteBatch)
        {
            //retrieved limitations
            int goalMoney = levelList[activeLevel].getMoneyLimit();
            // Remaining time in whole seconds, used for colouring and for detecting the end of a
            // level.
            int timeLimit = levelList[activeLevel].getTimeRemaining() / 1000;
            int nrOfCustomers = levelList[activeLevel].getCustomerLimit();



            //improved variables to print
            float moneyThisShiftImprovedPlayer1 = textWriter.floatBegrenzen(multiplayer_PlayerData1.taxi.getMoneyThisShift() * 0.001f);
            float moneyThisShiftImprovedPlayer2 = textWriter.floatBegrenzen(multiplayer_PlayerData2.taxi.getMoneyThisShift() * 0.001f);




            // Counts the goals drawn so far, which chooses the HUD slot for the next goal. When a
            // level has only a passenger goal, that goal takes slot 0.
            int goalCounter = 0;
            

            // At game over the earnings of both taxis are multiplied once per run: 1.25 on Normal,
            // 1.50 on Ultra, unchanged on Easy. adjustedMoneyToDifficulty keeps the multiplier
            // from being applied again on later frames.
            if (gameOver == true)
            {
                if (adjustedMoneyToDifficulty == false)
                {
                    adjustedMoneyToDifficulty = true;
                    switch (difficulty)
                    {
                        case Difficulty.Normal:
                            {
                                multiplayer_PlayerData1.taxi.adjustMoneyToDifficulty(1.25f);
                                multiplayer_PlayerData2.taxi.adjustMoneyToDifficulty(1.25f);
                                break;
                            }
                        case Difficulty.Ultra:
                            {
                                multiplayer_PlayerData1.taxi.adjustMoneyToDifficulty(1.50f);
                                multiplayer_PlayerData2.taxi.adjustMoneyToDifficulty(1.50f);
                                break;
                            }
                        default:
                            {
                                break;
                            }
                    }

                }

            }


            textWriter.setColor(Color.LightGreen);
            textWriter.WriteText(120, 65, hud_top_textSize, "Level ", (activeLevel + 1), spriteBatch, (int)levelFontNumbers.Standard);
            textWriter.WriteText(195, 65, hud_top_textSize, multiplayer_PlayerData1.playerName, spriteBatch, (int)levelFontNumbers.Standard);
            textWriter.WriteText(195, 85, hud_top_textSize, multiplayer_PlayerData2.playerName, spriteBatch, (int)levelFontNumbers.Standard);
           
            // A money goal of zero or less is not drawn. The goal checks treat it as met.
            if (goalMoney > 0)
            {

                // Pink means not reached yet and green means reached, checked for each player
                // separately.
                if (moneyThisShiftImprovedPlayer1 < goalMoney)
                {
                    textWriter.setColor(Color.LightPink);
                    textWriter.plainDraw(limitPositionX[goalCounter], limitPositionY[goalCounter], hud_top_textSize, "Money: " +
                         moneyThisShiftImprovedPlayer1 + " / " + goalMoney,
                         spriteBatch, (int)levelFontNumbers.Standard);
                }
                else
                {
                    textWriter.setColor(Color.LightGreen);
                    textWriter.plainDraw(limitPositionX[goalCounter], limitPositionY[goalCounter], hud_top_textSize, "Money: " +
                         moneyThisShiftImprovedPlayer1 + " / " + goalMoney,
                         spriteBatch, (int)levelFontNumbers.Standard);
                }
                if (moneyThisShiftImprovedPlayer2 < goalMoney)
                {
                    textWriter.setColor(Color.LightPink);
                    textWriter.plainDraw(limitPositionX[goalCounter], limitPositionY[goalCounter] + 20, hud_top_textSize, "Money: " +
                         moneyThisShiftImprovedPlayer2 + " / " + goalMoney,
                         spriteBatch, (int)levelFontNumbers.Standard);
                }
                else
                {
                    textWriter.setColor(Color.LightGreen);
                    textWriter.plainDraw(limitPositionX[goalCounter], limitPositionY[goalCounter] + 20, hud_top_textSize, "Money: " +
                         moneyThisShiftImprovedPlayer2 + " / " + goalMoney,
                         spriteBatch, (int)levelFontNumbers.Standard);
                }
                goalCounter++;
            }
            // A passenger goal of zero or less is not drawn either.
            if (nrOfCustomers > 0)
            {
                if (multiplayer_PlayerData1.drivenCustomers < nrOfCustomers)
                {
                    textWriter.setColor(Color.LightPink);
                    textWriter.plainDraw(limitPositionX[goalCounter], limitPositionY[goalCounter], hud_top_textSize, "Passengers: " +
                         multiplayer_PlayerData1.drivenCustomers + " / " + nrOfCustomers,
                         spriteBatch, (int)levelFontNumbers.Standard);
                }
                else
                {
                    textWriter.setColor(Color.LightGreen);
                    textWriter.plainDraw(limitPositionX[goalCounter], limitPositionY[goalCounter], hud_top_textSize, "Passengers: " +
                         multiplayer_PlayerData1.drivenCustomers + " / " + nrOfCustomers,
                         spriteBatch, (int)levelFontNumbers.Standard);
                }
                if (multiplayer_PlayerData2.drivenCustomers < nrOfCustomers)
                {
                    textWriter.setColor(Color.LightPink);
                    textWriter.plainDraw(limitPositionX[goalCounter], limitPositionY[goalCounter] + 20, hud_top_textSize, "Passengers: " +
                         multiplayer_PlayerData2.drivenCustomers + " / " + nrOfCustomers,
                         spriteBatch, (int)levelFontNumbers.Standard);
                }
                else
                {
                    textWriter.setColor(Color.LightGreen);
                    textWriter.plainDraw(limitPositionX[goalCounter], limitPositionY[goalCounter] + 20, hud_top_textSize, "Passengers: " +
                         multiplayer_PlayerData2.drivenCustomers + " / " + nrOfCustomers,
                         spriteBatch, (int)levelFontNumbers.Standard);
                }

                goalCounter++;
            }




            textWriter.setColor(Color.LightGreen);
            // The end-of-run screen covers everything else and returns before the score and timer
            // parts below.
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
                return;
            }

            
            // if both players lost their taxis

            if (multiplayer_PlayerData1.taxi.getLifes() <= 0 && multiplayer_PlayerData2.taxi.getLifes() <= 0)
            {
                // Both players are out of lives. The level ends, the win goes to the player with
                // more money this shift, play pauses and vibration stops. Drawing continues below
                // this block.
                spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
                spriteBatch.Draw(fontBackground, fontBackgroundPosition, Color.White);
                spriteBatch.End();
                textWriter.setColor(Color.White);
                textWriter.WriteText(400, 200, "You both lost all your cabs", spriteBatch, (int)levelFontNumbers.Big);



                if (isPlayingWithKeyboard == false)
                {
                    textWriter.WriteText(250, 400, "Press ", spriteBatch, (int)levelFontNumbers.Big);
                    textWriter.setColor(Color.White);
                    textWriter.WriteText(305, 400, 0.5f, "'", spriteBatch, (int)levelFontNumbers.XboxController);
                    textWriter.setColor(Color.White);
                }
                else
                {
                    textWriter.WriteText(250, 400, "Press ENTER", spriteBatch, (int)levelFontNumbers.Big);
                }

                textWriter.setColor(Color.White);
                textWriter.WriteText(455, 400, " for the next Level", spriteBatch, (int)levelFontNumbers.Big);

                // levelFinished tells the caller it can move to the next level.
                levelFinished = true;



                multiplayer_PlayerData1.taxi.setPause(true);
                multiplayer_PlayerData2.taxi.setPause(true);
                setPause(true);
                GamePad.SetVibration(controllingPlayer1, 0.0f, 0.0f);
                GamePad.SetVibration(controllingPlayer2, 0.0f, 0.0f);


                // Equal earnings give the level to player 1.
                if (multiplayer_PlayerData1.taxi.getMoneyThisShift() >= multiplayer_PlayerData2.taxi.getMoneyThisShift())
                {
                    textWriter.setColor(Color.White);
                    textWriter.WriteText(400, 260, "Player 1 won the", spriteBatch, (int)levelFontNumbers.Big);
                    textWriter.WriteText(400, 300, "level by earnings", spriteBatch, (int)levelFontNumbers.Big);
                    // Runs once per level even though this screen is redrawn every frame.
                    if (winnerChosenForThisLevel == false)
                    {
                        multiplayer_PlayerData1.levelsWon += 1;
                        winnerChosenForThisLevel = true;
                    }
                }
                else
                {
                    textWriter.setColor(Color.White);
                    textWriter.WriteText(400, 260, "Player 2 won the", spriteBatch, (int)levelFontNumbers.Big);
                    textWriter.WriteText(400, 300, "level by earnings", spriteBatch, (int)levelFontNumbers.Big);
                    if (winnerChosenForThisLevel == false)
                    {
                        multiplayer_PlayerData2.levelsWon += 1;
                        winnerChosenForThisLevel = true;
                    }
                }
            }


            textWriter.WriteText(635, 65, hud_top_textSize, "Levels won: " + multiplayer_PlayerData1.levelsWon, spriteBatch, (int)levelFontNumbers.Standard);
            textWriter.WriteText(635, 85, hud_top_textSize, "Levels won: " + multiplayer_PlayerData2.levelsWon, spriteBatch, (int)levelFontNumbers.Standard);


            // The time colour turns pink in the last 9 seconds.
            if (timeLimit > 0)
            {

                if (timeLimit < 10)
                {
                    textWriter.setColor(Color.LightPink);
                }
                else
                {
                    textWriter.setColor(Color.LightGreen);
                }
            }
            else
            {
                // Time is up. Draw sets the time to zero as soon as a goal is met, so this branch
                // is also how a level ends after a goal.
                textWriter.setColor(Color.LightPink);
                // Nobody met both goals before time ran out, so the game is over.
                if (isLevelGoalFulfilled() == false)
                {
                    textWriter.WriteText(400, 300, 1.25f, "You are out of Time", spriteBatch, (int)levelFontNumbers.Big);
                    multiplayer_PlayerData1.taxi.setGameOver();
                    gameOver = true;
                }
                else
                {
                    spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
                    spriteBatch.Draw(fontBackground, fontBackgroundPosition, Color.White);
                    spriteBatch.End();
                    textWriter.setColor(Color.White);
                    // Once the duel result is showing, no further level win is awarded.
                    if (showDuelResult == false)
                    {
                        // isLevelGoalFulfilled has already confirmed that one player met both
                        // goals, so when player 1 did not, player 2 did. If both did, player 1
                        // gets the win.
                        if (playerOneGoalFulfilled())
                        {
                            textWriter.WriteText(400, 300, "Player 1 reached the goal", spriteBatch, (int)levelFontNumbers.Big);
                            if (winnerChosenForThisLevel == false)
                            {
                                multiplayer_PlayerData1.levelsWon += 1;
                                winnerChosenForThisLevel = true;
                            }
                        }
                        else
                        {
                            textWriter.WriteText(400, 300, "Player 2 reached the goal", spriteBatch, (int)levelFontNumbers.Big);
                            if (winnerChosenForThisLevel == false)
                            {
                                multiplayer_PlayerData2.levelsWon += 1;
                                winnerChosenForThisLevel = true;
                            }
                        }
                    }
                    textWriter.WriteText(400, 200, "This shift is over", spriteBatch, (int)levelFontNumbers.Big);



                    if (isPlayingWithKeyboard == false)
                    {
                        textWriter.WriteText(250, 400, "Press ", spriteBatch, (int)levelFontNumbers.Big);
                        textWriter.setColor(Color.White);
                        textWriter.WriteText(305, 400, 0.5f, "'", spriteBatch, (int)levelFontNumbers.XboxController);
                        textWriter.setColor(Color.White);
                    }
                    else
                    {
                        textWriter.WriteText(250, 400, "Press ENTER", spriteBatch, (int)levelFontNumbers.Big);
                    }

                    textWriter.WriteText(455, 400, " for the next Level", spriteBatch, (int)levelFontNumbers.Big);

                    // As with the out-of-lives screen, the level is marked finished and both taxis
                    // and the level are paused with vibration stopped.
                    levelFinished = true;



                    multiplayer_PlayerData1.taxi.setPause(true);
                    multiplayer_PlayerData2.taxi.setPause(true);
                    setPause(true);
                    GamePad.SetVibration(controllingPlayer1, 0.0f, 0.0f);
                    GamePad.SetVibration(controllingPlayer2, 0.0f, 0.0f);

                }
            }

        }

        /// <summary>
        /// True when player 1's money this shift, in thousands, and delivered passengers both reach
        /// the level's limits. A limit of zero is always met; for example, 31000 units count as 31
        /// against a money goal of 30.
        /// </summary>
        public bool playerOneGoalFulfilled()
        {
            int goalMoney = levelList[activeLevel].getMoneyLimit();
            int nrOfCustomers = levelList[activeLevel].getCustomerLimit();
            float moneyThisShiftImproved = textWriter.floatBegrenzen(multiplayer_PlayerData1.taxi.getMoneyThisShift() * 0.001f);


            if (goalMoney <= moneyThisShiftImproved
                && nrOfCustomers <= multiplayer_PlayerData1.drivenCustomers)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Same check as playerOneGoalFulfilled, for player 2's taxi and passenger count.
        /// </summary>
        public bool playerTwoGoalFulfilled()
        {
            int goalMoney = levelList[activeLevel].getMoneyLimit();
            int nrOfCustomers = levelList[activeLevel].getCustomerLimit();
            float moneyThisShiftImproved = textWriter.floatBegrenzen(multiplayer_PlayerData2.taxi.getMoneyThisShift() * 0.001f);


            if (goalMoney <= moneyThisShiftImproved
                && nrOfCustomers <= multiplayer_PlayerData2.drivenCustomers)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// True when one player meets both the money goal and the passenger goal.
        /// </summary>
        public bool isLevelGoalFulfilled()
        {
            int goalMoney = levelList[activeLevel].getMoneyLimit();
            int nrOfCustomers = levelList[activeLevel].getCustomerLimit();
            float moneyThisShiftImprovedPlayerOne = textWriter.floatBegrenzen(multiplayer_PlayerData1.taxi.getMoneyThisShift() * 0.001f);
            float moneyThisShiftImprovedPlayerTwo = textWriter.floatBegrenzen(multiplayer_PlayerData2.taxi.getMoneyThisShift() * 0.001f);


            // Player 1 is checked first. The result is the same either way, since either player
            // alone makes it true.
            if (goalMoney <= moneyThisShiftImprovedPlayerOne && nrOfCustomers <= multiplayer_PlayerData1.drivenCustomers)
            {
                return true;
            }
            if (goalMoney <= moneyThisShiftImprovedPlayerTwo && nrOfCustomers <= multiplayer_PlayerData2.drivenCustomers)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Draws both taxis' HUD panels, player 1 on the left and player 2 on the right, then a
        /// Speed label under each. The text colour goes back to light green afterwards for the code
        /// that follows.
        /// </summary>
        public void DrawHud(SpriteBatch spriteBatch)
        {

            multiplayer_PlayerData1.taxi.DrawHudInformationMultiplayer(spriteBatch, true);
            multiplayer_PlayerData2.taxi.DrawHudInformationMultiplayer(spriteBatch, false);

            

            textWriter.setColor(Color.Black);
            textWriter.WriteText(220, 525, 1.0f, "Speed", spriteBatch, (int)levelFontNumbers.Standard);
            textWriter.WriteText(595, 525, 1.0f, "Speed", spriteBatch, (int)levelFontNumbers.Standard);
            textWriter.setColor(Color.LightGreen);
        }
        #region draw

        

        private Vector2 backgroundWreckedPos1;
        private Vector2 backgroundWreckedPos2;

        private Texture2D backgroundWrecked;
        /// <summary>
        /// Draws a frame. During the loading countdown only the loading screen and the score are
        /// shown. Otherwise it draws the level, HUD, taxis, new-taxi banners, customers, goals and
        /// end screens, then wreck prompts. It ends the level timer once a goal is met and shows
        /// the duel result when set.
        /// </summary>
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // newLevelTimer is counted down in Update, so this screen lasts about 2500 ms of
            // unpaused play.
            if (newLevelTimer > 0)
            {
                spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
                spriteBatch.Draw(loadingBackground, Vector2.Zero, Color.White);
                spriteBatch.End();
                textWriter.setColor(Color.White);
                textWriter.WriteText(400, 200, 1.0f, "Loading Level " + (activeLevel + 1), spriteBatch, (int)levelFontNumbers.Standard);
                textWriter.plainDraw(200, 300, 1.0f, "Player 1      " + multiplayer_PlayerData1.levelsWon + " : " + multiplayer_PlayerData2.levelsWon + "     Player 2", spriteBatch, (int)levelFontNumbers.Big);
                return;
            }

            // Drawing order sets the layering: level first, then HUD, taxis, banners, customers,
            // and text overlays last.
            levelList[activeLevel].Draw(spriteBatch, gameTime);
            textWriter.setColor(Color.LightGreen);
            DrawHud(spriteBatch);

            multiplayer_PlayerData1.taxi.Draw(gameTime, spriteBatch, true, true);
            multiplayer_PlayerData2.taxi.Draw(gameTime, spriteBatch, true, false);

            // The banner shows for 3000 ms from the first frame it is drawn. A time stamp of zero
            // or less means it has not been stamped yet, and clearing both fields ends it.
            if (multiplayer_PlayerData1.earnedANewTaxi == true)
            {
                if (multiplayer_PlayerData1.newTaxiEarnedTime <= 0)
                {
                    multiplayer_PlayerData1.newTaxiEarnedTime = gameTime.TotalGameTime.TotalMilliseconds;
                }   
                if (multiplayer_PlayerData1.newTaxiEarnedTime + 3000 > gameTime.TotalGameTime.TotalMilliseconds)
                {
                    textWriter.setColor(Color.Yellow);
                    textWriter.WriteText(185, 95, 1.0f, "Player 1 has earned a new taxi ", spriteBatch, (int)levelFontNumbers.Standard);
                }
                else
                {
                    multiplayer_PlayerData1.earnedANewTaxi = false;
                    multiplayer_PlayerData1.newTaxiEarnedTime = 0;

                }
            }
            if (multiplayer_PlayerData2.earnedANewTaxi == true)
            {

                if (multiplayer_PlayerData2.newTaxiEarnedTime <= 0)
                {
                    multiplayer_PlayerData2.newTaxiEarnedTime = gameTime.TotalGameTime.TotalMilliseconds;
                }
                if (multiplayer_PlayerData2.newTaxiEarnedTime + 3000 > gameTime.TotalGameTime.TotalMilliseconds)
                {
                    textWriter.setColor(Color.Yellow);
                    textWriter.WriteText(485, 95, 1.0f, "Player 2 has earned a new taxi ", spriteBatch, (int)levelFontNumbers.Standard);
                }
                else
                {
                    multiplayer_PlayerData2.earnedANewTaxi = false;
                    multiplayer_PlayerData2.newTaxiEarnedTime = 0;

                }
            }


            for (int i = 0; i < customerList.Count; i++)
            {
                // Each customer is drawn with the position of the taxi they belong to. Customers
                // not marked for the first taxi, including those waiting or delivered, get player
                // 2's taxi position.
                if (customerList[i].sitsInFirstTaxi == true)
                {
                    customerList[i].Draw(spriteBatch, multiplayer_PlayerData1.taxi.getPosition());
                }
                else
                {
                    customerList[i].Draw(spriteBatch, multiplayer_PlayerData2.taxi.getPosition());
                }

            }


            ExecuteAndDrawLevelLimitations(gameTime, spriteBatch);


            // A wrecked taxi with lives left shows a prompt in that player's half of the screen,
            // but only while the level is not paused.
            if (multiplayer_PlayerData1.taxi.isWrecked() == true && multiplayer_PlayerData1.taxi.getLifes() > 0)
            {
                textWriter.setColor(Color.Yellow);
                if (pause == false)
                {
                    if (isPlayingWithKeyboard == false)
                    {
                        spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
                        spriteBatch.Draw(backgroundWrecked, backgroundWreckedPos1, Color.White);
                        spriteBatch.End();
                        // The gap in this text is filled by the controller font glyph drawn on the
                        // next line.
                        textWriter.WriteText((int)backgroundWreckedPos1.X + 148, (int)backgroundWreckedPos1.Y + 20, 1.35f, "Press      to continue", spriteBatch, (int)levelFontNumbers.Standard);
                        textWriter.WriteText((int)backgroundWreckedPos1.X + 110, (int)backgroundWreckedPos1.Y + 20, 0.35f, "(", spriteBatch, (int)levelFontNumbers.XboxController);
                        
                    }
                    else
                    {
                        textWriter.WriteText(205, 375, 1.5f, "Press ENTER to continue", spriteBatch, (int)levelFontNumbers.Standard);
                    }
                }
            }
            if (multiplayer_PlayerData2.taxi.isWrecked() == true && multiplayer_PlayerData2.taxi.getLifes() > 0)
            {
                textWriter.setColor(Color.Yellow);
                if (pause == false)
                {
                    if (isPlayingWithKeyboard == false)
                    {
                        spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
                        spriteBatch.Draw(backgroundWrecked, backgroundWreckedPos2, Color.White);
                        spriteBatch.End();
                        textWriter.WriteText((int)backgroundWreckedPos2.X + 148, (int)backgroundWreckedPos2.Y + 20, 1.35f, "Press      to continue", spriteBatch, (int)levelFontNumbers.Standard);
                        textWriter.WriteText((int)backgroundWreckedPos2.X + 110, (int)backgroundWreckedPos2.Y + 20, 0.35f, "(", spriteBatch, (int)levelFontNumbers.XboxController);
                    }
                    else
                    {
                        textWriter.WriteText(605, 375, 1.5f, "Press ENTER to continue", spriteBatch, (int)levelFontNumbers.Standard);
                    }
                }
            }

            // Once someone meets both goals the remaining time goes to zero.
            // ExecuteAndDrawLevelLimitations already ran in this frame, so the end screen appears
            // on the next one.
            if (isLevelGoalFulfilled() == true)
            {
                levelList[activeLevel].setLevelTimeRemainingToZero();
            }

            // The duel result is drawn over the finished frame with a full-screen background, the
            // final score and the winner, or DRAW when the level wins are equal.
            if (showDuelResult == true)
            {
                spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
                spriteBatch.Draw(playedThroughGameTexture, Vector2.Zero, Color.White);
                spriteBatch.End();
                textWriter.plainDraw(200, 200, 1.0f, "Player 1      " + multiplayer_PlayerData1.levelsWon + " : " + multiplayer_PlayerData2.levelsWon + "     Player 2", spriteBatch, (int)levelFontNumbers.Big);
                if (multiplayer_PlayerData1.levelsWon > multiplayer_PlayerData2.levelsWon)
                {

                    textWriter.plainDraw(300, 280, 1.0f, "Player 1 wins", spriteBatch, (int)levelFontNumbers.Big);
                }
                else if (multiplayer_PlayerData1.levelsWon < multiplayer_PlayerData2.levelsWon)
                {
                    textWriter.plainDraw(300, 280, 1.0f, "Player 2 wins", spriteBatch, (int)levelFontNumbers.Big);
                }
                else
                {
                    textWriter.plainDraw(300, 280, 1.0f, "DRAW", spriteBatch, (int)levelFontNumbers.Big);
                }
                if (isPlayingWithKeyboard == false)
                {
                    textWriter.WriteText(400, 500, 1.2f, "Press      to Continue", spriteBatch, (int)levelFontNumbers.Big);
                    textWriter.setColor(Color.White);
                    textWriter.WriteText(345, 500, 0.75f, "%", spriteBatch, (int)levelFontNumbers.XboxController);
                }
                else
                {
                    textWriter.WriteText(400, 500, 1.0f, "Press ESCAPE to Continue", spriteBatch, (int)levelFontNumbers.Big);
                }

            }
        }
        #endregion
    }
}
