/*
 * Represents one landing platform in the city scene: it loads its base sprite from a content path,
 * exposes its position, bounding rectangle and pixel colours for collision checks, and tracks
 * whether it is free for a customer. Depending on which graphics path it was given, it also
 * animates decorations drawn over the base sprite: an elevator bouncing between floors, a chasing
 * row of landing lights, randomly toggling house windows, or rotating advertising pictures.
 * Initialize must run first; it loads the base texture and any elevator and advertising frames.
 * setPosition then places the platform and builds the light positions. Update advances the timers
 * each frame, and Draw renders everything inside its own SpriteBatch Begin/End pair.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using GalteNix;

namespace AstroTaxi
{
    public class Platform
    {
        //GameObjects

        ALTANIA_XNA_TTF textWriter;
        /// <summary>
        /// Top-left corner of the base sprite in screen pixels; Initialize sets it to 300,300 until
        /// setPosition moves it.
        /// </summary>
        Vector2 position = Vector2.Zero;
        /// <summary>
        /// Where the platform-number sprite is drawn; setPosition centres it horizontally on the
        /// base sprite and puts it 40 pixels above.
        /// </summary>
        Vector2 numeratorPosition = Vector2.Zero;

        Texture2D texture;
        Texture2D numeratorTexture;
        Game myGame;

        /// <summary>
        /// Same size as the base texture and kept at the same X,Y as position, so callers can do a
        /// rectangle test before a per-pixel test on textureData.
        /// </summary>
        Rectangle collisionRectangle;
        /// <summary>
        /// Indexed by platformNr in setPlatformNr, so only numbers 0 to 8 have a graphic.
        /// </summary>
        string[] numeratorGraphics = new string[9]{"graphics/platformNumerator1", 
            "graphics/platformNumerator2",
            "graphics/platformNumerator3",
            "graphics/platformNumerator4",
            "graphics/platformNumerator5",
            "graphics/platformNumerator6",
            "graphics/platformNumerator7",
            "graphics/platformNumerator8",
            "graphics/platformNumerator9"
        };

        //HouseLights    
        string[] landingLightsHouse19_20 = new string[2]{"graphics/house_platform19",
            "graphics/house_platform20"
        };
        /// <summary>
        /// setPosition loads this same path as a literal rather than through this field, so
        /// changing one does not change the other.
        /// </summary>
        string landingLightHouse19_20 = "graphics/house_platform19_landingLights";
        /// <summary>
        /// Number of lamp positions in the chasing row; each is 4 pixels right of the previous one.
        /// </summary>
        int numberOfLandingLights = 13;
        /// <summary>
        /// Milliseconds each lamp stays lit before the next one in the row takes over.
        /// </summary>
        double landingLightChangeTime = 250.0;

        string[] houseLights14_15_24_houseList = new string[3]{"graphics/house_platform14",
            "graphics/house_platform15",
            "graphics/house_platform24"
         };
        string houseLight14_15_24_off = "graphics/house_platform24_light_off";
        string houseLight14_15_24_on = "graphics/house_platform24_light_on";
        /// <summary>
        /// Must equal the number of window positions setPosition adds for these houses (5 + 2×7 +
        /// 4×9 = 55), because Draw indexes the position list with every index of the on/off list.
        /// </summary>
        int nrOfWindows_14_15_24 = 55;

        string[] houseLights5_11_houseList = new string[2]{"graphics/house_platform5",
            "graphics/house_platform11"
        };
        string houseLight5_11_off = "graphics/house_platform5_light_off";
        string houseLight5_11_on = "graphics/house_platform5_light_on";
        /// <summary>
        /// Must equal the positions added for these houses: 4 rows of 4 plus 3 single windows = 19.
        /// </summary>
        int nrOfWindows5_11 = 19;

        string[] houseLights7_8_12_houseList = new string[3]{"graphics/house_platform7",
            "graphics/house_platform8",
            "graphics/house_platform12"
        };
        string houseLight7_8_12_off = "graphics/house_platform7_light_off";
        string houseLight7_8_12_on = "graphics/house_platform7_light_on";
        /// <summary>
        /// Base sprites that get the 11-frame elevator overlay loaded in Initialize.
        /// </summary>
        string[] elevatorHouses = new string[3]{"graphics/house_platform21",
            "graphics/house_platform22",
            "graphics/house_platform23"
        };
        /// <summary>
        /// Must equal the positions added for these houses: two blocks of 3 columns by 8 rows = 48.
        /// </summary>
        int nrOfWindows_7_8_12 = 48;
        

        /// <summary>
        /// First interval only; after each toggle Update draws a new interval of 1000 to 2499 ms.
        /// </summary>
        double houseLightChangeTime = 1250.0;

        //Elevator houses
        string[] elevatorStateNames = new string[11]{"graphics/house_platform21_elevator_0",
            "graphics/house_platform21_elevator_1",
            "graphics/house_platform21_elevator_2",
            "graphics/house_platform21_elevator_3",
            "graphics/house_platform21_elevator_4",
            "graphics/house_platform21_elevator_5",
            "graphics/house_platform21_elevator_6",
            "graphics/house_platform21_elevator_7",
            "graphics/house_platform21_elevator_8",
            "graphics/house_platform21_elevator_9",
            "graphics/house_platform21_elevator_10"
        };
        /// <summary>
        /// Default interval; Initialize replaces it with a random 350 to 999 ms for elevator
        /// houses, so neighbouring elevators do not move in step.
        /// </summary>
        double elevatorChangeTime = 300.0;
        /// <summary>
        /// Highest floor index, and the last index into the 11 elevator frames.
        /// </summary>
        int elevatorMax = 10;
        /// <summary>
        /// True while the elevator climbs toward elevatorMax, false while it descends toward 0.
        /// </summary>
        bool elevatorUpDown = true;

        //Landingpads which have Advertising Tables
        string[] advertisingTables5870 = new string[1]{"graphics/AdvertisingTables/advertising_space"};
        /// <summary>
        /// Each advertising table list is paired with the content list with the same number suffix;
        /// a platform whose path is in a table list shows pictures from its paired content list.
        /// </summary>
        string[] advertisingTables5851 = new string[2]{"graphics/AdvertisingTables/advertising_space3",
            "graphics/AdvertisingTables/advertising_space6"
        };
        string[] advertisingTables4962 = new string[2]{"graphics/AdvertisingTables/advertising_space4",
            "graphics/AdvertisingTables/advertising_space8"
        };
        string[] advertisingTables7058 = new string[4]{"graphics/AdvertisingTables/advertising_space2",
            "graphics/AdvertisingTables/advertising_space5",
            "graphics/AdvertisingTables/advertising_space7",
            "graphics/AdvertisingTables/advertising_space9"
        };
        //Advertising Content
        string[] advertisingContent5870 = new string[6]{"graphics/AdvertisingTables/Asphalt5870",
            "graphics/AdvertisingTables/Astro5870",
            "graphics/AdvertisingTables/Calendar5870",
            "graphics/AdvertisingTables/FastEnough5870",
            "graphics/AdvertisingTables/Soccer5870",
            "graphics/AdvertisingTables/XMAS5870"
        };
        string[] advertisingContent5851 = new string[6]{"graphics/AdvertisingTables/Asphalt5851",
            "graphics/AdvertisingTables/Astro5851",
            "graphics/AdvertisingTables/Calendar5851",
            "graphics/AdvertisingTables/FastEnough5851",
            "graphics/AdvertisingTables/Soccer5851",
            "graphics/AdvertisingTables/XMAS5851"
        };
        string[] advertisingContent4962 = new string[6]{"graphics/AdvertisingTables/Asphalt4962",
            "graphics/AdvertisingTables/Astro4962",
            "graphics/AdvertisingTables/Calendar4962",
            "graphics/AdvertisingTables/FastEnough4962",
            "graphics/AdvertisingTables/Soccer4962",
            "graphics/AdvertisingTables/XMAS4962"
        };
        string[] advertisingContent7058 = new string[6]{"graphics/AdvertisingTables/Asphalt7058",
            "graphics/AdvertisingTables/Astro7058",
            "graphics/AdvertisingTables/Calendar7058",
            "graphics/AdvertisingTables/FastEnough7058",
            "graphics/AdvertisingTables/Soccer7058",
            "graphics/AdvertisingTables/XMAS7058"
        };
        /// <summary>
        /// Default only; Initialize and Update replace it with a random 5000 to 9999 ms for
        /// platforms carrying advertising.
        /// </summary>
        double advertisingChangeTime = 7500.0;
        Vector2 advertisingContentPos = Vector2.Zero;

       
        /// <summary>
        /// Row-major copy of the base texture's pixels (width × height entries), refreshed whenever
        /// the base texture changes.
        /// </summary>
        Color[] textureData;

        /// <summary>
        /// True when the platform can take a customer; toggled by the availability setters and
        /// reset.
        /// </summary>
        bool isFree;
        /// <summary>
        /// -999 marks "no number assigned"; only values 0 and up change the numerator graphic.
        /// </summary>
        int platformNr;
        string graphicsPathString;

        bool debug;

        //LandingLight
        Texture2D landingLight;
        /// <summary>
        /// One entry per lamp in the chasing row; empty for platforms without landing lights, which
        /// turns that feature off in Update and Draw.
        /// </summary>
        List<Vector2> landingLightPosList;
        /// <summary>
        /// Index of the single lamp currently drawn, in the range 0 to landingLightPosList.Count -
        /// 1.
        /// </summary>
        int actualLandingLight;
        double landingLightChangeTimer;
        
        //HouseLights
        Texture2D houseLight_on_texture;
        Texture2D houseLight_off_texture;
        /// <summary>
        /// Window positions, kept in the same order and with the same count as houseLight_boolList,
        /// which holds each window's on/off state.
        /// </summary>
        List<Vector2> houseLight_PosList;
        List<bool> houseLight_boolList;
        double houseLightChangeTimer;
        //Elevator
        List<Texture2D> elevatorTextures;
        double elevatorChangeTimer;
        /// <summary>
        /// Current elevator frame, kept between 0 and elevatorMax by Update.
        /// </summary>
        int elevatorActualFloor;
        //Advertising
        List<Texture2D> advertisingContentTextures;
        /// <summary>
        /// Index into advertisingContentTextures of the picture currently shown.
        /// </summary>
        int actualAdvertisingPic;
        double advertisingChangeTimer;

        /// <summary>
        /// Created only in the elevator, advertising and house-light branches, so it stays null for
        /// platforms with none of them; Update uses it only inside branches that need those lists
        /// to be non-empty.
        /// </summary>
        Random random;

        /// <summary>
        /// Loads the base texture from graphicsPath and places it at 300,300. It then compares the
        /// path against the elevator and advertising lists to decide which extra frames to load.
        /// House lights and landing lights are not built here, because their positions depend on
        /// the final location given to setPosition.
        /// </summary>
        public void Initialize(Game g, string graphicsPath)
        {
            myGame = g;
            graphicsPathString = graphicsPath;

            textWriter = new ALTANIA_XNA_TTF();
            textWriter.Initialize(myGame, "Font1");
            
            isFree = true;
            // The content pipeline loads the sprite by asset name, so graphicsPath is a content
            // name without a file extension.
            texture = myGame.Content.Load<Texture2D>(graphicsPath);
            position.X = 300;
            position.Y = 300;

            numeratorPosition.X = 300;
            numeratorPosition.Y = 300;

            // The collision rectangle takes the texture's size, so it must be rebuilt whenever the
            // texture changes, as loadTexture does.
            collisionRectangle = new Rectangle((int)position.X, (int)position.Y, texture.Width, texture.Height);
            // GetData fills the array row by row, so the pixel at (px, py) is at index py *
            // texture.Width + px.
            textureData = new Color[texture.Height * texture.Width];
            texture.GetData<Color>(textureData);

            // The -999 sentinel keeps the default numerator texture loaded below until
            // setPlatformNr is called with a number of 0 or more.
            platformNr = -999;

            //ElevatorHouses
            elevatorTextures = new List<Texture2D>();
            // Only an exact string match with one of the elevator house paths turns the elevator
            // on; otherwise elevatorTextures stays empty and Draw skips the overlay.
            for (int i = 0; i < elevatorHouses.Length; i++)
            { 
                if(elevatorHouses[i].Equals(graphicsPathString))
                {
                    for(int j = 0; j < elevatorStateNames.Length; j++)
                    {
                        elevatorTextures.Add(myGame.Content.Load<Texture2D>(elevatorStateNames[j]));
                    }
                    random = new Random();
                    // Random.Next's upper bound is exclusive, so the floor interval lies between
                    // 350 and 999 ms.
                    elevatorChangeTime = random.Next(350,1000);
                    break;
                }
            }
             

            landingLightPosList = new List<Vector2>();
            houseLight_PosList = new List<Vector2>();
            houseLight_boolList = new List<bool>();
            

            // Default numerator graphic shown until setPlatformNr picks another one.
            numeratorTexture = myGame.Content.Load<Texture2D>(numeratorGraphics[0]);
            // Stays empty unless the path is in one of the four advertising table lists; Update
            // and Draw test its count to turn the feature on.
            advertisingContentTextures = new List<Texture2D>();

            //Advertising on platform LP5870 (Street)
            for (int i = 0; i < advertisingTables5870.Length; i++)
            {
                // The four table lists hold different paths, so at most one of the four loops
                // below adds content; each matching loop loads all six pictures of its paired
                // content list.
                if (advertisingTables5870[i].Equals(graphicsPathString))
                {
                    random = new Random();
                    advertisingChangeTime = random.Next(5000, 10000);

                    
                    for (int j = 0; j < advertisingContent5870.Length; j++)
                    {
                        advertisingContentTextures.Add(myGame.Content.Load<Texture2D>(advertisingContent5870[j]));
                    }

                    // Picks a random starting picture from 0 to 5, so the boards on different
                    // platforms do not all open on the same picture.
                    actualAdvertisingPic = random.Next(advertisingContentTextures.Count);
                    break;
                }
            }
            //Advertising on platform LP5851(Building)
            for (int i = 0; i < advertisingTables5851.Length; i++)
            {
                if (advertisingTables5851[i].Equals(graphicsPathString))
                {
                    random = new Random();
                    advertisingChangeTime = random.Next(5000, 10000);


                    for (int j = 0; j < advertisingContent5851.Length; j++)
                    {
                        advertisingContentTextures.Add(myGame.Content.Load<Texture2D>(advertisingContent5851[j]));
                    }

                    actualAdvertisingPic = random.Next(advertisingContentTextures.Count);
                    break;
                }
            }
            //Advertising on platform LP4962(Roof)
            for (int i = 0; i < advertisingTables4962.Length; i++)
            {
                if (advertisingTables4962[i].Equals(graphicsPathString))
                {
                    random = new Random();
                    advertisingChangeTime = random.Next(5000, 10000);


                    for (int j = 0; j < advertisingContent4962.Length; j++)
                    {
                        advertisingContentTextures.Add(myGame.Content.Load<Texture2D>(advertisingContent4962[j]));
                    }

                    actualAdvertisingPic = random.Next(advertisingContentTextures.Count);
                    break;
                }
            }
            //Advertising on platform LP7058(Roof)
            for (int i = 0; i < advertisingTables7058.Length; i++)
            {
                if (advertisingTables7058[i].Equals(graphicsPathString))
                {
                    random = new Random();
                    advertisingChangeTime = random.Next(5000, 10000);


                    for (int j = 0; j < advertisingContent7058.Length; j++)
                    {
                        advertisingContentTextures.Add(myGame.Content.Load<Texture2D>(advertisingContent7058[j]));
                    }

                    actualAdvertisingPic = random.Next(advertisingContentTextures.Count);
                    break;
                }
            }
        }
        public void setDebugMode(bool d)
        {
            debug = d;
        }
        public string getGraphicsPath()
        {
            return graphicsPathString;
        }
        /// <summary>
        /// Swaps the base sprite and recomputes the collision rectangle and pixel data at the
        /// current position. Elevator and advertising frames loaded by Initialize are not reloaded
        /// for the new path. Light positions are only rebuilt for the new path when setPosition is
        /// called afterwards.
        /// </summary>
        public void loadTexture(string graphicsPath)
        {
            graphicsPathString = graphicsPath;

            texture = myGame.Content.Load<Texture2D>(graphicsPath);
            collisionRectangle = new Rectangle((int)position.X, (int)position.Y, texture.Width, texture.Height);
            textureData = new Color[texture.Height * texture.Width];
            texture.GetData<Color>(textureData);
        }
        
        
        /// <summary>
        /// Assigns the platform number and, for numbers of 0 or more, loads the matching numerator
        /// graphic; a number above 8 would index past the end of the nine-entry array.
        /// </summary>
        public void setPlatformNr(int nr)
        {
            platformNr = nr;
            if (platformNr >= 0)
            {
                numeratorTexture = myGame.Content.Load<Texture2D>(numeratorGraphics[platformNr]);
            }
        }
        public int getPlatformNr()
        {
            return platformNr;
        }
        public void setPlatformToNotAvailable()
        {
            isFree = false;
        }
        public bool isFreeForCustomer()
        {
            return isFree;
        }
        public void setToFreeForCustomer()
        {
            isFree = true;
        }
        /// <summary>
        /// Moves the platform and rebuilds every position that depends on it. It clears the light
        /// lists, then reloads the landing-light or window layout that matches the current graphics
        /// path, with all offsets measured from the new top-left corner. Texture must already be
        /// loaded, so Initialize has to run first. Calling it again rerolls every window's on/off
        /// state.
        /// </summary>
        public void setPosition(int x, int y)
        {
            position.X = x;
            position.Y = y;
            collisionRectangle.X = x;
            collisionRectangle.Y = y;

            // Example: x = 300 with a texture 120 pixels wide gives a numerator X of 360; y = 300
            // gives a numerator Y of 260.
            numeratorPosition.X = x + texture.Width / 2;
            numeratorPosition.Y = y - 40;

            // Clearing first makes repeated calls replace the layout rather than append to it,
            // which keeps the position and state lists the same length.
            landingLightPosList.Clear();
            houseLight_PosList.Clear();
            houseLight_boolList.Clear();

            for (int i = 0; i < landingLightsHouse19_20.Length; i++)
            {
                if(landingLightsHouse19_20[i].Equals(graphicsPathString))
                {
                    landingLight = myGame.Content.Load<Texture2D>("graphics/house_platform19_landingLights");

                    // This block moves the local x and y, and the blocks below need the unmoved
                    // values. They still get them, because the landing-light house paths appear in
                    // none of the later lists, so once this block matches no later block can.
                    x += 41;
                    y += 23;
			        // Thirteen lamps starting at (x+41, y+23), 4 pixels apart, so the last sits at
			        // x+89.
			        for (int j = 0; j < numberOfLandingLights; j++)
			        {
                        landingLightPosList.Add(new Vector2(x,y));
				        x += 4;
			        }
                    break;
                }
            }
            for(int i = 0; i < houseLights7_8_12_houseList.Length; i++)
            {

                if(houseLights7_8_12_houseList[i].Equals(graphicsPathString))
                {
                    houseLight_on_texture = myGame.Content.Load<Texture2D>(houseLight7_8_12_on);
                    houseLight_off_texture = myGame.Content.Load<Texture2D>(houseLight7_8_12_off);

                    // Two blocks of three window columns: the left block at x+12, x+32 and x+52,
                    // and the right block at x+152, x+172 and x+192. Each has 8 rows starting at
                    // y+42 and spaced 21 pixels apart, so the lowest row is at y+189.
                    int actY = 42;
                    for (int j = 0; j < 8; j++)
                    {
                        houseLight_PosList.Add(new Vector2(x + 12, y + actY));
                        houseLight_PosList.Add(new Vector2(x + 32, y + actY));
                        houseLight_PosList.Add(new Vector2(x + 52, y + actY));
                        actY += 21;
                    }
                    actY = 42;
                    for (int j = 0; j < 8; j++)
                    {
                        houseLight_PosList.Add(new Vector2(x + 152, y + actY));
                        houseLight_PosList.Add(new Vector2(x + 172, y + actY));
                        houseLight_PosList.Add(new Vector2(x + 192, y + actY));
                        actY += 21;
                    }

                    random = new Random();
                    for (int j = 0; j < nrOfWindows_7_8_12; j++)
                    {
                        // Next(0, 99) returns 0 to 98, so values 41 to 98 light a window: 58 of
                        // 99, or about 59% of windows start lit.
                        if (random.Next(0, 99) > 40)
                        {
                            houseLight_boolList.Add(true);
                        }
                        else
                        {
                            houseLight_boolList.Add(false);
                        }
                    }
                    break;
                }
            }
            for(int i = 0; i < houseLights14_15_24_houseList.Length; i++)
            {

                if(houseLights14_15_24_houseList[i].Equals(graphicsPathString))
                {
                    houseLight_on_texture = myGame.Content.Load<Texture2D>(houseLight14_15_24_on);
                    houseLight_off_texture = myGame.Content.Load<Texture2D>(houseLight14_15_24_off);

                    //Feld 1
                    int actY = 10;
                    // The top field is one row of five windows, 12 pixels apart, starting at x+37.
                    houseLight_PosList.Add(new Vector2(x+37,y+actY));
                    houseLight_PosList.Add(new Vector2(x + 49, y + actY));
                    houseLight_PosList.Add(new Vector2(x + 61, y + actY));
                    houseLight_PosList.Add(new Vector2(x + 73, y + actY));
                    houseLight_PosList.Add(new Vector2(x + 85, y + actY));
                    //Feld 2-3
                    actY = 29;
                    // Two rows of seven windows from x+25 to x+97, at y+29 and y+48.
                    for (int j = 0; j < 2; j++)
                    {
                        houseLight_PosList.Add(new Vector2(x + 25, y + actY));
                        houseLight_PosList.Add(new Vector2(x + 37, y + actY));
                        houseLight_PosList.Add(new Vector2(x + 49, y + actY));
                        houseLight_PosList.Add(new Vector2(x + 61, y + actY));
                        houseLight_PosList.Add(new Vector2(x + 73, y + actY));
                        houseLight_PosList.Add(new Vector2(x + 85, y + actY));
                        houseLight_PosList.Add(new Vector2(x + 97, y + actY));
                        actY += 19;
                    }
                    //Feld 4-7
                    actY = 67;
                    // Four rows of nine windows from x+14 to x+110, at y+67, 86, 105 and 124.
                    for (int j = 0; j < 4; j++)
                    {
                        houseLight_PosList.Add(new Vector2(x + 14, y + actY));
                        houseLight_PosList.Add(new Vector2(x + 26, y + actY));
                        houseLight_PosList.Add(new Vector2(x + 38, y + actY));
                        houseLight_PosList.Add(new Vector2(x + 50, y + actY));
                        houseLight_PosList.Add(new Vector2(x + 62, y + actY));
                        houseLight_PosList.Add(new Vector2(x + 74, y + actY));
                        houseLight_PosList.Add(new Vector2(x + 86, y + actY));
                        houseLight_PosList.Add(new Vector2(x + 98, y + actY));
                        houseLight_PosList.Add(new Vector2(x + 110, y + actY));
                        actY += 19;
                    }
                    random = new Random();
                    for (int j = 0; j < nrOfWindows_14_15_24; j++)
                    {
                        if (random.Next(0, 99) > 40)
                        {
                            houseLight_boolList.Add(true);
                        }
                        else
                        {
                            houseLight_boolList.Add(false);
                        }
                    }
                    break;
                }
            }
            for (int i = 0; i < houseLights5_11_houseList.Length; i++)
            {
                if (houseLights5_11_houseList[i].Equals(graphicsPathString))
                {
                    houseLight_on_texture = myGame.Content.Load<Texture2D>(houseLight5_11_on);
                    houseLight_off_texture = myGame.Content.Load<Texture2D>(houseLight5_11_off);
                    
                    // Four rows of four windows 14 pixels apart (x+9 to x+51), starting at y+11
                    // and spaced 12 pixels apart; the three single windows after the loop bring
                    // the total to 19.
                    int actY = 11;
                    //Feld 1-4
                    for (int j = 0; j < 4; j++)
                    {
                        houseLight_PosList.Add(new Vector2(x + 9, y +actY));
                        houseLight_PosList.Add(new Vector2(x + 23, y + actY));
                        houseLight_PosList.Add(new Vector2(x + 37, y + actY));
                        houseLight_PosList.Add(new Vector2(x + 51, y + actY));
                        actY += 12;
                    }
                    //Feld 5
                    houseLight_PosList.Add(new Vector2(x + 86, y + 47));
                    houseLight_PosList.Add(new Vector2(x + 74, y + 56));
                    houseLight_PosList.Add(new Vector2(x + 98, y + 56));

                    random = new Random();
                    for (int j = 0; j < nrOfWindows5_11; j++)
                    {
                        if (random.Next(0, 99) > 40)
                        {
                            houseLight_boolList.Add(true);
                        }
                        else
                        {
                            houseLight_boolList.Add(false);
                        }
                    }
                    break;
                }
            }
            // The content offset depends on which table sprite the platform uses, because the
            // picture area inside each table sprite is placed differently; without a match the
            // picture stays at the last position set, initially 0,0.
            if (advertisingContentTextures.Count > 0)
            {
                if (graphicsPathString.Equals("graphics/AdvertisingTables/advertising_space") ||
                    graphicsPathString.Equals("graphics/AdvertisingTables/advertising_space2") ||
                    graphicsPathString.Equals("graphics/AdvertisingTables/advertising_space9"))
                {
                    advertisingContentPos.X = x + 2;
                    advertisingContentPos.Y = y + 2;
                }
                if (graphicsPathString.Equals("graphics/AdvertisingTables/advertising_space3"))
                {
                    advertisingContentPos.X = x + 8;
                    advertisingContentPos.Y = y + 6;
                }
                if (graphicsPathString.Equals("graphics/AdvertisingTables/advertising_space4"))
                {
                    advertisingContentPos.X = x + 22;
                    advertisingContentPos.Y = y + 6;
                }
                if (graphicsPathString.Equals("graphics/AdvertisingTables/advertising_space5"))
                {
                    advertisingContentPos.X = x + 2;
                    advertisingContentPos.Y = y + 20;
                }
                if (graphicsPathString.Equals("graphics/AdvertisingTables/advertising_space6"))
                {
                    advertisingContentPos.X = x + 8;
                    advertisingContentPos.Y = y + 24;
                }
                if (graphicsPathString.Equals("graphics/AdvertisingTables/advertising_space7"))
                {
                    advertisingContentPos.X = x + 20;
                    advertisingContentPos.Y = y + 2;
                }
                if (graphicsPathString.Equals("graphics/AdvertisingTables/advertising_space8"))
                {
                    advertisingContentPos.X = x + 7;
                    advertisingContentPos.Y = y + 6;
                }
            }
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

        /// <summary>
        /// Advances the animation timers by the frame's elapsed milliseconds. Each timer keeps its
        /// remainder after firing, so a late frame does not stretch the next interval. Only the
        /// sub-second Milliseconds part of ElapsedGameTime is added, so any whole seconds in a
        /// frame are not counted.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            // Platforms without any decoration skip all timer work; once any feature is present,
            // the elevator and landing-light counters advance even if their own lists are empty,
            // but Draw only uses them when their lists are non-empty.
            if (elevatorTextures.Count > 0 ||
                landingLightPosList.Count > 0 ||
                houseLight_boolList.Count > 0 ||
                advertisingContentTextures.Count > 0)
            {
                //Elevator
                elevatorChangeTimer += gameTime.ElapsedGameTime.Milliseconds;
                // With a 500 ms interval, a timer at 480 that receives 33 ms reaches 513, moves
                // one floor and keeps 13 ms toward the next step.
                if (elevatorChangeTimer >= elevatorChangeTime)
                {
                    elevatorChangeTimer -= elevatorChangeTime;
                    if (elevatorUpDown)
                    {
                        elevatorActualFloor++;
                        // The elevator bounces instead of wrapping. Going up from 10, the floor
                        // becomes 11 and is clamped back to 10 while the direction flips, so the
                        // top frame is shown for two intervals in a row. The bottom behaves the
                        // same way at 0.
                        if (elevatorActualFloor > elevatorMax)
                        {
                            elevatorUpDown = !elevatorUpDown;
                            elevatorActualFloor = elevatorMax;
                        }
                    }
                    else
                    {
                        elevatorActualFloor--;
                        if (elevatorActualFloor < 0)
                        {
                            elevatorUpDown = !elevatorUpDown;
                            elevatorActualFloor = 0;
                        }
                    }
                }
                //Landing lights
                landingLightChangeTimer += gameTime.ElapsedGameTime.Milliseconds;
                if (landingLightChangeTimer >= landingLightChangeTime)
                {
                    landingLightChangeTimer -= landingLightChangeTime;
                    actualLandingLight++;
                    // Wraps the lit lamp from the last position back to the first, so with 13
                    // lamps the sequence is 0 to 12 and then 0 again.
                    if (actualLandingLight >= landingLightPosList.Count)
                    {
                        actualLandingLight = 0;
                    }
                }
                //HouseLights
                houseLightChangeTimer += gameTime.ElapsedGameTime.Milliseconds;
                // The timer above grows even without windows, but it is only checked and reduced
                // here, so any time gathered before the check is spent at the first toggle.
                if (houseLight_boolList.Count > 0)
                {
                    if (houseLightChangeTimer >= houseLightChangeTime)
                    {
                        houseLightChangeTimer -= houseLightChangeTime;

                        // Flips one randomly chosen window per interval; the same window can be
                        // picked again and switch back.
                        int randomNumber = random.Next(houseLight_boolList.Count);
                        houseLight_boolList[randomNumber] = !houseLight_boolList[randomNumber];
                        // The next toggle comes after a new random wait of 1000 to 2499 ms.
                        houseLightChangeTime = random.Next(1000, 2500);
                    }
                }
                //Advertising
                if (advertisingContentTextures.Count > 0)
                {
                    advertisingChangeTimer += gameTime.ElapsedGameTime.Milliseconds;
                    if (advertisingChangeTimer >= advertisingChangeTime)
                    {
                        advertisingChangeTimer -= advertisingChangeTime;
                        // The new picture is drawn at random from all six, so it can repeat the
                        // one already shown; the next change comes after a new 5000 to 9999 ms
                        // wait.
                        actualAdvertisingPic = random.Next(advertisingContentTextures.Count);
                        advertisingChangeTime = random.Next(5000, 10000);
                    }
                }
            }

        }

        /// <summary>
        /// Draws the platform in layers inside its own Begin/End pair: the base sprite, then the
        /// advertising picture, the elevator frame, the lit landing lamp, every window, and finally
        /// the platform number on top. Later draws cover earlier ones, so this order decides what
        /// stays visible.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch)
        {
            //Draw the texture 
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
            // Color.White leaves the sprite's own colours untinted.
            spriteBatch.Draw(texture, position, Color.White);
            //Advertising
            if (advertisingContentTextures.Count > 0)
            {
                spriteBatch.Draw(advertisingContentTextures[actualAdvertisingPic], advertisingContentPos, Color.White);
            }

            //ElevatorGraphics
            if(elevatorTextures.Count > 0)
            {
                // The elevator frame is drawn at the base sprite's top-left, so each frame must
                // share the house sprite's coordinate frame.
                spriteBatch.Draw(elevatorTextures[elevatorActualFloor], position, Color.White);
            }
            
            //LandingLights Texture
            if(landingLightPosList.Count > 0)
            {
                // Only one lamp is drawn each frame, the one at actualLandingLight, which is what
                // makes the row appear to chase.
                spriteBatch.Draw(landingLight, landingLightPosList[actualLandingLight], Color.White);
            }
            //HouseLights
            if (houseLight_boolList.Count > 0)
            {
                // Looping over the state list and reading the position list at the same index
                // relies on both lists having been filled together in setPosition.
                for (int i = 0; i < houseLight_boolList.Count; i++)
                {
                    if (houseLight_boolList[i])
                    {
                        spriteBatch.Draw(houseLight_on_texture, houseLight_PosList[i], Color.White);
                    }
                    else
                    {
                        spriteBatch.Draw(houseLight_off_texture, houseLight_PosList[i], Color.White);
                    }
                }
            }
            //Draw the numerator texture
            spriteBatch.Draw(numeratorTexture, numeratorPosition, Color.White);
            spriteBatch.End();

            // The debug label is written after End, with the batch passed to the text writer. It
            // is placed at the sprite's horizontal centre and twice the sprite's height below its
            // top edge.
            if (debug)
            {
                textWriter.setColor(Color.Yellow);
                textWriter.WriteText((int)(position.X + collisionRectangle.Width / 2), (int)(position.Y + collisionRectangle.Height * 2), "Platform Nr(", platformNr, ")", spriteBatch, 0);
            }
        }
        /// <summary>
        /// Only restores availability; the position, platform number and animation state are left
        /// unchanged.
        /// </summary>
        public void reset()
        {
            isFree = true;
        }
    }
}
