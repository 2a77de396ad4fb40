/*
 * Tracks eight medals, decides from career statistics when each is earned, and draws both a timed
 * "Medal earned" popup and a full medal menu. Initialize loads the textures, creates a text writer
 * and a SoundFx, and fills medal_List and medalMenuPos in the same order, so one index names both
 * a medal and its menu slot. testForNewMedals checks each unearned medal against its rule and
 * calls newMedalEarned, which marks the medal, starts the popup timer and plays the badge sound.
 * Update clears the popup after medalShowTime, and Draw renders the popup and, when enabled, the
 * menu with the total playing time. loadMedal sets earned flags by index once initMedals has built
 * the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using AstroTaxi;



namespace GalteNix
{
    // collect medals for reaching achievemnts in the game
    public class ALTANIA_Medals
    {
        private Game myGame;
        private ALTANIA_XNA_TTF textWriter;
        private SoundFx soundFx;



        private Vector2 medalPos = Vector2.Zero;
        private Vector2 medalInMedalPopupPos = Vector2.Zero;

        /// <summary>
        /// -1 means no popup is shown; any other value is the index of the medal shown in the
        /// popup.
        /// </summary>
        private int medalEarnedNr = -1;
        private double medalEarnedTime;
        /// <summary>
        /// Milliseconds the popup stays visible, compared against TotalGameTime in Update.
        /// </summary>
        private double medalShowTime = 3500;

        private bool showMedalMenu;

        private Texture2D background;
        private Texture2D dummyMedal;
        private Texture2D medalPopup;
        /// <summary>
        /// Menu slot of each medal, filled in step with medal_List so that both share an index.
        /// </summary>
        private List<Vector2> medalMenuPos;


        

        /// <summary>
        /// Set whenever a medal is earned and cleared only when gotANewMedalInTheLastGame reads it.
        /// </summary>
        bool earnedANewMedal;

        /// <summary>
        /// Playing time in seconds, used only for the time line in the medal menu, where Draw
        /// splits it into hours, minutes and seconds.
        /// </summary>
        int temp_absolutePlayTime;


        // struct to store a medal
        public struct Medal
        {
            public String name;
            public String description;
            public bool earned;
            public Texture2D texture;
            /// <summary>
            /// X position where the menu draws this medal's name and description.
            /// </summary>
            public int medalDescriptionPos;

            public void setName(String n)
            {
                name = n;
            }
            public void setEarned(bool b)
            {
                earned = b;
            }
            public void setTexture(Texture2D t)
            {
                texture = t;
            }
            public void setDescription(String d)
            {
                description = d;
            }
            public void setDescriptionPos(int x)
            {
                medalDescriptionPos = x;
            }
        }


        /// <summary>
        /// Medal is a struct, so an element read from this list is a copy. Changing a medal means
        /// reading it, changing the copy and writing it back, as loadMedal and newMedalEarned do.
        /// </summary>
        List<Medal> medal_List;



        public void Initialize(Game g)
        {
            myGame = g;

            medal_List = new List<Medal>();

            //** init Textures

            background = myGame.Content.Load<Texture2D>("graphics/medals/background_medals");
            dummyMedal = myGame.Content.Load<Texture2D>("graphics/medals/dummyMedal");
            medalPopup = myGame.Content.Load<Texture2D>("graphics/medals/medal_popup");

            medalMenuPos = new List<Vector2>();
            
            medalPos.X = 200;
            medalPos.Y = 65;

            medalInMedalPopupPos.X = 205;
            medalInMedalPopupPos.Y = 70;

                    textWriter = new ALTANIA_XNA_TTF();
                    textWriter.Initialize(myGame, "MenuFont");


                    // This is a separate SoundFx, whose Initialize loads the whole sound set
                    // again; only the badge sound is played through it here.
                    soundFx = new SoundFx();
                    soundFx.Initialize(myGame);

            // initMedals needs medal_List and medalMenuPos to exist already, and each call appends
            // eight more entries to both lists.
            initMedals();
        }


        //******** absolutePlayTime

        public void setAbsolutePlayTime(int t)
        {
            // Only the menu's time line reads this value, and testForNewMedals also overwrites it
            // with its own argument.
            temp_absolutePlayTime = t;

        }


        //******** INIT MEDALS

        public void initMedals()
        {
            // One struct variable is reused for all eight medals. Add stores a copy each time, so
            // the later setter calls do not change medals already in the list.
            Medal m = default(Medal);

            // medal descriptoion pos
            int position = 175;

            m.setName("First Flight");
            m.setDescription(" - You transported your first passenger");
            m.setDescriptionPos(position);
            // default is false, later loaded via "loadmedal(..)"
            m.setEarned(false);
            m.setTexture(myGame.Content.Load<Texture2D>("graphics/medals/medal_1"));

            medal_List.Add(m);

            // Menu slots sit 58 pixels apart, from y = 70 for the first medal down to y = 476 for
            // the eighth.
            medalMenuPos.Add(new Vector2(100, 70));


            m.setName("Hattrick");
            m.setDescription(" - Finish 3 levels in a career");
            m.setDescriptionPos(position);
            // default is false, later loaded via "loadmedal(..)"
            m.setEarned(false);
            m.setTexture(myGame.Content.Load<Texture2D>("graphics/medals/medal_2"));

            medal_List.Add(m);
            medalMenuPos.Add(new Vector2(100, 128));


            m.setName("Thousand good reasons");
            m.setDescription(" - Earn 1000$ in a career");
            m.setDescriptionPos(position);
            // default is false, later loaded via "loadmedal(..)"
            m.setEarned(false);
            m.setTexture(myGame.Content.Load<Texture2D>("graphics/medals/medal_3"));

            medal_List.Add(m);
            medalMenuPos.Add(new Vector2(100, 186));

            
            m.setName("Taxi Driver");
            m.setDescription(" - Transport 100 Passengers in a career");
            m.setDescriptionPos(position);
            // default is false, later loaded via "loadmedal(..)"
            m.setEarned(false);
            m.setTexture(myGame.Content.Load<Texture2D>("graphics/medals/medal_4"));


            medal_List.Add(m);
            medalMenuPos.Add(new Vector2(100, 244));


            m.setName("Almost there");
            m.setDescription(" - Reach Level 20");
            m.setDescriptionPos(position);
            // default is false, later loaded via "loadmedal(..)"
            m.setEarned(false);
            m.setTexture(myGame.Content.Load<Texture2D>("graphics/medals/medal_5"));

            medal_List.Add(m);
            medalMenuPos.Add(new Vector2(100, 302));

            m.setName("Cab King");
            m.setDescription(" - Reach Level 30");
            m.setDescriptionPos(position);
            // default is false, later loaded via "loadmedal(..)"
            m.setEarned(false);
            m.setTexture(myGame.Content.Load<Texture2D>("graphics/medals/medal_6"));

            medal_List.Add(m);
            medalMenuPos.Add(new Vector2(100, 360));

            m.setName("Hard-earned money");
            m.setDescription(" - Earn 1000$ (Difficulty = Developer)");
            m.setDescriptionPos(position);
            // default is false, later loaded via "loadmedal(..)"
            m.setEarned(false);
            m.setTexture(myGame.Content.Load<Texture2D>("graphics/medals/medal_7"));
            
            medal_List.Add(m);
            medalMenuPos.Add(new Vector2(100, 418));

            m.setName("Waste of time");
            m.setDescription(" - Waste more than 2 Hours (playing time)");
            m.setDescriptionPos(position);
            // default is false, later loaded via "loadmedal(..)"
            m.setEarned(false);
            m.setTexture(myGame.Content.Load<Texture2D>("graphics/medals/medal_8"));

            medal_List.Add(m);
            medalMenuPos.Add(new Vector2(100, 476));

        }


        //******** LOAD MEDAL

        public void loadMedal(int nr, bool b)
        {
            Medal m;

            // The medal is read, changed and written back, because indexing a List of structs
            // returns a copy.
            m = medal_List[nr];
            m.setEarned(b);
            medal_List[nr] = m;


        }


        public bool hasEarned(int medalNr)
        {
            // Indices past the end count as not earned instead of throwing.
            if (medalNr >= medal_List.Count)
                return false;

            if (medal_List[medalNr].earned)
                return true;
            else
                return false;
        }

       

        public bool gotANewMedalInTheLastGame()
        {
            // Reading the flag clears it, so only the first call after a new medal returns true.
            if (earnedANewMedal)
            {
                earnedANewMedal = false;
                return true;
            }
            else
                return false;
        }

        public void setShowMedalMenu(bool b)
        {
           showMedalMenu = b;
        }


        //******** NEW MEDAL?

        public void newMedalEarned(int nr, GameTime gameTime)
        {

            // Each call overwrites the popup index and start time. If several medals are earned in
            // one test, the popup shows the last of them for the full show time.
            medalEarnedTime = gameTime.TotalGameTime.TotalMilliseconds;
            medalEarnedNr = nr;
            Medal m = medal_List[nr];
            m.setEarned(true);
            medal_List[nr] = m;
            earnedANewMedal = true;
            // sound effect 
            soundFx.playSound("Audio/badgeEarned");

        }


        public void testForNewMedals(int activeLevel, int startingLevel, int difficulty,
                                     float moneyEarned, int passengersDriven, GameTime gameTime, int absolutePlayTime)
        {
  

                temp_absolutePlayTime = absolutePlayTime;
                // Both money checks use the value after this division. For example, 1,000,000
                // becomes 1000 and passes the 1000.0f threshold, while 999,000 becomes 999 and
                // does not.
                moneyEarned /= 1000f;

                // Every check skips medals that are already earned, so each medal is awarded at
                // most once, and several can be awarded in the same call.
                if (!medal_List[0].earned && (passengersDriven >= 1))
                {
                    newMedalEarned(0, gameTime);
                }

                // Counts the levels gained in this career: starting at level 4 and now being at
                // level 6 gives 2, which earns the medal.
                if (!medal_List[1].earned && (activeLevel - startingLevel >= 2))
                {
                    newMedalEarned(1, gameTime);
                }

                if (!medal_List[2].earned && (moneyEarned >= 1000.0f))
                {
                    newMedalEarned(2, gameTime);
                }


                if (!medal_List[3].earned && (passengersDriven >= 100))
                {
                    newMedalEarned(3, gameTime);
                }


                // The active level is counted from 0, so Reach Level 20 is tested as
                // activeLevel >= 19, and Level 30 as >= 29.
                if (!medal_List[4].earned && (activeLevel >= 19))
                {
                    newMedalEarned(4, gameTime);
                }

                if (!medal_List[5].earned && (activeLevel >= 29))
                {
                    newMedalEarned(5, gameTime);
                }

                // Needs difficulty 2 or higher together with the same scaled money threshold as
                // medal 2.
                if (!medal_List[6].earned && ((difficulty >= 2) && (moneyEarned >= 1000.0f))) //Master
                {
                    newMedalEarned(6, gameTime);
                }


                // Compared in seconds, the same unit Draw formats, so 7200 is two hours; the test
                // is strict, so exactly 7200 does not count.
                if (!medal_List[7].earned && (absolutePlayTime > 7200.0f)) //2h
                {
                    newMedalEarned(7, gameTime);
                }

        }


        //*********** update / draw ************

        public void Update(GameTime gameTime)
        {
            if (medalEarnedNr >= 0)
            {
                // Example: a medal earned at 10,000 ms of total game time leaves the popup up
                // until the first update after 13,500 ms.
                if (medalEarnedTime + medalShowTime < gameTime.TotalGameTime.TotalMilliseconds)
                {
                    medalEarnedNr = -1;
                }
            }

        }

        public void Draw(SpriteBatch spriteBatch)
        {


            if (medalEarnedNr >= 0)
            {
                
                    // The popup frame and the medal texture are drawn in their own Begin/End pair,
                    // and the caption is written with the text writer after End.
                    spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
                    spriteBatch.Draw(medalPopup, medalPos, Color.White);
                    spriteBatch.Draw(medal_List[medalEarnedNr].texture, medalInMedalPopupPos, Color.White);

                    spriteBatch.End();

                    textWriter.setColor(Color.Black);
                    textWriter.WriteText((int)medalPos.X + 220, (int)medalPos.Y + 30, 0.4f, "Medal earned - ", medal_List[medalEarnedNr].name, spriteBatch, 0);
            }

            // The menu is drawn only while setShowMedalMenu(true) is in effect, and it comes after
            // the popup in the same call, so it is layered above the popup.
            if (showMedalMenu)
            {
                
                    spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
                    spriteBatch.Draw(background, Vector2.Zero, Color.White);

                    for (int i = 0; i < medal_List.Count; i++)
                    {
                        // Unearned medals show the dummyMedal texture in their slot, but their
                        // name and description are still listed in the text loop below.
                        if (medal_List[i].earned)
                        {
                            spriteBatch.Draw(medal_List[i].texture, medalMenuPos[i], Color.White);

                        }
                        else
                            spriteBatch.Draw(dummyMedal, medalMenuPos[i], Color.White);
                        
                    }


                    
                    spriteBatch.End();

                    textWriter.setColor(Color.White);
                    for (int i = 0; i < medal_List.Count; i++)
                    {
                        // The text sits 12 pixels below the top of each medal's slot, at the x
                        // stored in medalDescriptionPos.
                        textWriter.plainDraw(medal_List[i].medalDescriptionPos, (int)medalMenuPos[i].Y + 12, 0.4f, medal_List[i].name +
                                             medal_List[i].description, spriteBatch, 0);
                    }

                    //* play time*

                    if (temp_absolutePlayTime < 60) //(<1min)
                    {
                        textWriter.plainDraw(250, 512, 0.3f, "Total playing time = 0 hours, 0 minutes, "
                                             + temp_absolutePlayTime + " seconds", spriteBatch, 0);
                    }
                    else if (temp_absolutePlayTime < 3600)  //(<1h)
                    {
                        // Example: 125 seconds gives 2 minutes and 5 seconds.
                        int minutes = temp_absolutePlayTime / 60;
                        int seconds = (temp_absolutePlayTime - (minutes * 60));

                        String output = "Total playing time = 0 hours, "
                                             + minutes + " minutes, "
                                             + seconds + " seconds";

                        textWriter.plainDraw(250, 512, 0.3f, output, spriteBatch, 0);
                    }
                    
                    else //(>1h)
                    {

                        // Example: 3725 seconds gives 1 hour, then (3725 - 3600) / 60 = 2 minutes,
                        // then 3725 - 120 - 3600 = 5 seconds.
                        int hours = temp_absolutePlayTime / 3600;
                        int minutes = (temp_absolutePlayTime - (hours * 3600)) / 60;
                        int seconds = (temp_absolutePlayTime - (minutes * 60) - (hours * 3600));

                        String output = "Total playing time = " + hours + " hours, "
                                             + minutes + " minutes, "
                                             + seconds + " seconds";

                        textWriter.plainDraw(250, 512, 0.3f, output, spriteBatch, 0);
                    }
                    

                
            }



        }





    }
}
