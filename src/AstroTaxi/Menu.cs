/*
 * Runs the game's front-end menus on an XNA game: a main list of entries, a starting-level chooser
 * with difficulty, options, help pages, highscores with keyboard name entry, credits, other games,
 * medals and a trial-mode exit screen. Initialize, which only runs once, loads the textures and
 * builds parallel lists indexed by MenuType values. setSettings must also be called before Update
 * or Draw, because both read the settings object. Each frame Update polls the keyboard and all
 * four gamepads, picks the controlling pad and routes presses by menuType, the screen shown, while
 * activeMenuType tracks the highlighted main-menu entry. Draw renders whichever screen menuType
 * names, and hands over to the multiplayer submenu while it is active, as Update also does outside
 * trial mode. Results are read through getActive, isNewGame, getSelectedLevel and
 * getDifficultySettings, and resetNewGame clears the new-game flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using GalteNix;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Input;

namespace AstroTaxi
{
	/// <summary>
	/// Holds the state of every menu screen at once; which one reacts to input and is drawn depends
	/// only on menuType, so switching screens means assigning that field and, for the main list,
	/// repositioning the pointer.
	/// </summary>
	class Menu
	{
		#region FIELDS
        
        /// <summary>
        /// Game whose Content manager loads every texture here and whose Exit call ends the program
        /// from the exit paths in Update and buttonPressedMainMenu.
        /// </summary>
        private Microsoft.Xna.Framework.Game myGame;
        /// <summary>
        /// Draw offsets of the three help pages; Initialize sets them to (-20,0), (80,30) and
        /// (80,40).
        /// </summary>
        private Vector2 helpPosition = Vector2.Zero;
        private Vector2 helpPosition2 = Vector2.Zero;
        private Vector2 helpPosition3 = Vector2.Zero;
        private Vector2 backgroundPosition = Vector2.Zero;
        /// <summary>
        /// Top-left corner of the taxi pointer sprite. The main menu places it from
        /// pointerPositionsX and menuEntryPosition, drawChooseLevelMenu overwrites it every frame
        /// it draws, and attract mode drifts it.
        /// </summary>
        private Vector2 pointerPosition = Vector2.Zero;
        /// <summary>
        /// Copy of pointerPosition taken on every idle frame once more than 2000 ms have passed
        /// without input on the controlling pad.
        /// </summary>
        private Vector2 pointerPositionSave = Vector2.Zero;
        /// <summary>
        /// Multiplayer submenu; while its isActive returns true, Draw shows only that submenu and
        /// Update, outside trial mode, runs only its Update.
        /// </summary>
        public Multiplayer_Menu multiplayerMenu;

        /// <summary>
        /// Pad whose buttons and sticks drive the menu; Update reassigns it to a pad whose state
        /// changed, and the multiplayer start sets it to the first pad in the multiplayer list.
        /// </summary>
        private PlayerIndex controllingPlayer;
        /// <summary>
        /// Text renderer used for all labels; Initialize gives it the menu font plus a second
        /// controller sprite font, and its current colour carries over from one WriteText call to
        /// the next.
        /// </summary>
        private ALTANIA_XNA_TTF textWriter = null;

        private Highscore highscore;
        private Credits credits;
        private OtherGames otherGames;
        private Settings settings;

        private Texture2D background;
        private Texture2D help;
        private Texture2D help2;
        private Texture2D help3;
        private Texture2D pointerTexture;
        /// <summary>
        /// X coordinate of the pointer for each main-menu entry, indexed by (int)MenuType;
        /// setMenuAssets adds ten values, one per entry from START_CAREER to EXIT.
        /// </summary>
        private List<int> pointerPositionsX;
        /// <summary>
        /// Colour of entries that are not highlighted; the highlighted one uses menuColorActive.
        /// </summary>
        private Color menuTextColor = Color.DarkGray;
        private Color menuColorActive = Color.Aquamarine;
        /// <summary>
        /// Scale passed to WriteText for main-menu labels.
        /// </summary>
        private float menuTextSize = 0.65f;
        /// <summary>
        /// Level preview textures. Initialize loads one entry, and a later initializeLevelPreview
        /// appends one per level, so drawChooseLevelMenu reads entry i + 1 for level index i.
        /// </summary>
        private List<Texture2D> levelPreviewList;
        /// <summary>
        /// Preview draw positions; every entry is (440,130) and only entry 0 is read when drawing.
        /// </summary>
        private List<Vector2> levelPreviewPositionList;

        /// <summary>
        /// While false, Update still polls input and updates the highscore object but returns
        /// before any menu handling.
        /// </summary>
        private bool active;
        /// <summary>
        /// True only when setActive found a multiplayer run that is neither single player nor local
        /// simultaneous with players not yet game over; the highscore screen then offers Continue,
        /// and A or B there deactivates the menu.
        /// </summary>
        private bool gameStillActive = false;
        /// <summary>
        /// Horizontal centre passed in by Initialize and used as X for centred headings and
        /// main-menu labels.
        /// </summary>
        private int viewPortCenterX = 0;
        
        /// <summary>
        /// Game time in milliseconds of the last menu step; the navigation block in Update only
        /// runs once more than 150 ms have passed since it.
        /// </summary>
        private double lastMenuSwitchTime;
        
        /// <summary>
        /// Values are both screens (menuType) and main-menu entries (activeMenuType). The first
        /// ten, START_CAREER to EXIT, index pointerPositionsX, menuEntryPosition and mainElements,
        /// so their order must match those lists. CHOOSE_LEVEL_MENU is value 10, outside the list,
        /// and up/down navigation steps over it.
        /// </summary>
        public enum MenuType
        {
            START_CAREER,
            MULTIPLAYER,
            HIGHSCORES_MENU,            
            HELP,
            OPTIONS,
            BUY_FULL_VERSION_MENU,
            MEDALS,
            CREDITS_MENU,
            OTHER_GAMES,            
            EXIT,
            CHOOSE_LEVEL_MENU
        }




        #region GAMEPLAY SPECIFIC
        /// <summary>
        /// Y of each main-menu row, from 105 to 510 in steps of 45, indexed by MenuType value.
        /// </summary>
        private List<int> menuEntryPosition;
        /// <summary>
        /// Y of the six visible rows of the level chooser, from 155 to 530 in steps of 75; its
        /// Count sets how many levels are listed at once.
        /// </summary>
        private List<int> chooseLevelMenuPosition;
        //gameplay specific
        private enum OptionMenuOptions
        {
            FORCE_FEEDBACK,
            RANDOM_MUSIC,
            MUSIC_VOLUME
        }
        /// <summary>
        /// Cycled Easy, Normal, Ultra and back to Easy by Y or Space on the level chooser;
        /// getDifficultySettings exposes it as 0, 1 or 2, and showDifficultyButton labels Normal as
        /// Pro and Ultra as Developer.
        /// </summary>
        private enum Difficulty
        {
            Easy,
            Normal,
            Ultra
        }



        //number of levels to choose in menu
        private int numberOfLevels;
        /// <summary>
        /// Level index handed to the game; buttonPressedSelectLevelMenu copies activeChooseLevelNr
        /// into it, and setSelectedLevel can set it directly.
        /// </summary>
        private int selectedLevel;
        /// <summary>
        /// Main-menu labels in MenuType order; its Count of ten marks where downward navigation
        /// wraps to the top.
        /// </summary>
        private List<String> mainElements;
        /// <summary>
        /// Set true when the player confirms a locked level and false when an unlocked one is
        /// chosen.
        /// </summary>
        private bool showLevelIsLocked;
        

        #endregion

        #region INPUT
        //Controller keys (both are for double tapping)
        private List<GamePadState> currentState;
        /// <summary>
        /// Pad states from the previous Update, one per PlayerIndex; comparing with currentState
        /// turns held buttons into single presses.
        /// </summary>
        private List<GamePadState> previousState;

        //Keyboard keys (both are for double tapping)
        KeyboardState previousKeyboardState;
        /// <summary>
        /// Keyboard state of this frame; with previousKeyboardState it detects Enter and Space
        /// going down rather than being held.
        /// </summary>
        KeyboardState actualKeyboardState;

        /// <summary>
        /// Help page being shown, kept within 0 to 2 by the A handler in Update.
        /// </summary>
        private int showHelp1;
        #endregion

        //cleanUp
        private bool initialized = false;

        #endregion


        #region METHODS

        /// <summary>
        /// Builds all sub-objects, lists and textures. The order inside matters: the lists must
        /// exist before setMenuAssets fills them, and both that and the pointer texture must be
        /// loaded before the pointer is placed from menuEntryPosition and pointerTexture.Height.
        /// </summary>
        public void Initialize(Microsoft.Xna.Framework.Game g, int _viewPortCenterX)
        {
            // A second call returns at once, so sub-objects are not recreated and setMenuAssets
            // does not append a second copy of every entry.
            if (initialized)
            {
                return;
            }
            initialized = true;
            myGame = g;
            // Only one preview is loaded at initialization; setNumberOfLevels and
            // initializeLevelPreview, called after this method, add one per level.
            numberOfLevels = 1;
            viewPortCenterX = _viewPortCenterX;
            lastMenuSwitchTime = 0;
            active = true;

            // Each sub-screen gets the same game instance; the highscore object is only
            // constructed here, and initializeHighscore calls its Initialize separately.
            multiplayerMenu = new Multiplayer_Menu();
            multiplayerMenu.Initialize(myGame);
            highscore = new Highscore();
            keyboardHighscoreInput = new KeyboardHighscoreInput();
            keyboardHighscoreInput.Initialize(myGame);
            credits = new Credits();
            credits.Initialize(myGame);
            otherGames = new OtherGames();
            otherGames.Initialize(myGame);


            // The writer starts with the menu font and also loads the controller sprite font used
            // for the single-character strings drawn next to button hints.
            textWriter = new ALTANIA_XNA_TTF();
            textWriter.Initialize(myGame, "MenuFont");
            textWriter.addFont("xboxControllerSpriteFont");

            mainElements = new List<string>();
            pointerPositionsX = new List<int>();
            menuEntryPosition = new List<int>();
            chooseLevelMenuPosition = new List<int>();
            // setMenuAssets only appends, so it relies on the four lists being newly created and
            // empty at this point.
            setMenuAssets();

            background = myGame.Content.Load<Texture2D>("graphics/background_space");
            help = myGame.Content.Load<Texture2D>("graphics/Controller/help_steering");
            help2 = myGame.Content.Load<Texture2D>("graphics/Controller/help_level");
            help3 = myGame.Content.Load<Texture2D>("graphics/Controller/help2");

            helpPosition.X = -20f;
            helpPosition.Y = 0f;
            helpPosition2.X = 80f;
            helpPosition2.Y = 30f;
            helpPosition3.X = 80f;
            helpPosition3.Y = 40f;
            // The taxi texture is the menu pointer; its Height is used wherever a row Y is turned
            // into a sprite Y.
            pointerTexture = myGame.Content.Load<Texture2D>("graphics/Taxi/taxi");
            exitMenuTexture = myGame.Content.Load<Texture2D>("graphics/background_endOfTrial");
            levelPreviewList = new List<Texture2D>();
            levelPreviewPositionList = new List<Vector2>();
            // With numberOfLevels still 1, this loads only the level 1 preview, which becomes
            // entry 0 of levelPreviewList.
            initializeLevelPreview();

            // Starts on the main menu with its first entry highlighted; the pointer Y is the row Y
            // minus half the sprite height so the sprite sits centred on the row, for example 105
            // minus half the taxi height for Start Career.
            menuType = MenuType.START_CAREER;
            activeMenuType = MenuType.START_CAREER;
            pointerPosition.X = pointerPositionsX[(int)activeMenuType];
            pointerPosition.Y = menuEntryPosition[(int)activeMenuType] - pointerTexture.Height / 2;
            // Four default states, one per PlayerIndex, so Update can shift current into previous
            // and index both lists from the first frame on.
            currentState = new List<GamePadState>();
            previousState = new List<GamePadState>();
            for (int i = 0; i <= 3; i++)
            {
                currentState.Add(new GamePadState());
                previousState.Add(new GamePadState());
            }

            // Music player whose volume the options screen shows and changes and whose permission
            // to play follows the random-music setting.
            altania_xbox_music = new ALTANIA_XBOX_Music();
            altania_xbox_music.Initialize(myGame);
        }


        #region isAcceptablePad


        /// <summary>
        /// Returns true only for a pad that was connected at the last poll in Update and whose
        /// reported type is not a guitar, alternate guitar, dance pad, drum kit or wheel. Before
        /// the first Update the default states are not connected, so every index gives false.
        /// </summary>
        public bool IsAcceptablePad(PlayerIndex index)
        {
            if (currentState[(int)index].IsConnected)
            {
                if (GamePad.GetCapabilities(index).GamePadType != GamePadType.Guitar
                     && GamePad.GetCapabilities(index).GamePadType != GamePadType.AlternateGuitar
                     && GamePad.GetCapabilities(index).GamePadType != GamePadType.DancePad
                     && GamePad.GetCapabilities(index).GamePadType != GamePadType.DrumKit
                     && GamePad.GetCapabilities(index).GamePadType != GamePadType.Wheel
                     )
                {
                    return true;
                }


            }
            return false;
        }

        #endregion


        /// <summary>
        /// Returns this menu's copy of the flag; the main-menu and options screens read the flag
        /// from the settings object instead.
        /// </summary>
        public bool getSavingDisabledBool()
        {
            return savingDisabled;
        }



        /// <summary>
        /// Keeps this flag and the highscore object's flag in step by setting both from the same
        /// argument.
        /// </summary>
        public void setSavingDisabledBool(bool b)
        {
            savingDisabled = b;
            highscore.setSavingDisabledBool(b);
        }

        /// <summary>
        /// returns true if STORAGE DEVICE HAS BEEN DISCONNECTED
        /// </summary>
        /// <returns></returns>
        public bool getStorageDeviceDisconnectedCommand()
        {
            // One-shot flag set by pressing X on the options screen; reading it clears it, so a
            // second call returns false until X is pressed again.
            if (storageDeviceDisconnected )
            {
                storageDeviceDisconnected = false;
                return true;
            }
            return false;
        }

        /// <summary>
        /// When the score makes the table, the score, level count and starting level are kept and
        /// keyboard name entry is started; from then on Update passes all input to the name entry
        /// until it completes. A score that does not qualify clears the flag instead.
        /// </summary>
        public void setTestWindowsHighscore(float score, int numberOfPlayedLevels, int startingLevel)
        {
            if (testHighscore(score))
            {
                testWindowsHighscore = true;
                menuScore = score;
                menuPlayedLevels = numberOfPlayedLevels;
                menuStartingLevel = startingLevel;
                keyboardHighscoreInput.startNewInput();
            }
            else
                testWindowsHighscore = false;
            
        }

        /// <summary>
        /// Casts the enum, so Easy gives 0, Normal 1 and Ultra 2.
        /// </summary>
        public int getDifficultySettings()
        {
            return (int)difficulty;
        }

        /// <summary>
        /// Returns false in every case; the isPlayingWithKeyboard field is read only by the
        /// button-hint drawing helpers.
        /// </summary>
        public bool getIsPlayingWithKeyboard()
        {
            return false;
        }

        public void initializeHighscore()
        {
            // Runs the highscore object's Initialize, which Initialize above does not do.
            highscore.Initialize(myGame);
        }
        public void loadHighscores()
        {
            highscore.loadHighscores();
        }
        /// <summary>
        /// Passes the storage device and the result of its asynchronous selection on to the
        /// highscore object.
        /// </summary>
        public void setDeviceAndResult(StorageDevice d, IAsyncResult r)
        {
            highscore.setDeviceAndResult(d, r);
        }


        /// <summary>
        /// Appends one preview per level, loading graphics/screenshots/levelN_preview for N from 1
        /// to numberOfLevels; it never clears the list, so each call adds to what earlier calls
        /// loaded.
        /// </summary>
        public void initializeLevelPreview()
        {
            for (int i = 0; i < numberOfLevels; i++)
            {
                levelPreviewList.Add(myGame.Content.Load<Texture2D>("graphics/screenshots/level" + (i + 1) + "_preview"));
                levelPreviewPositionList.Add(new Vector2(440, 130));
            }
        }
        public MenuType getMenuType()
        {
            return menuType;
        }
        public bool testHighscore(float score)
        {
            return highscore.testHighscore(score);
        }
        /// <summary>
        /// Enters the named score with its level data; when testAndMaybeAddNewHighscore returns
        /// false the highscore view is told to show the latest result, and on true nothing more is
        /// done here.
        /// </summary>
        public void testHighscore(string name, float score, int nrOfLevels, int startingLevel)
        {
            if (!highscore.testAndMaybeAddNewHighscore(name, score, nrOfLevels, startingLevel))
            {
                highscore.setShowLatestResult(true);
            }
        }

        public void setControllingPlayer(PlayerIndex cp)
        {
            controllingPlayer = cp;
        }

        /// <summary>
        /// Appends the fixed layout: entry i of pointerPositionsX, menuEntryPosition and
        /// mainElements belongs to MenuType value i, and the six level-row positions go last.
        /// </summary>
        public void setMenuAssets()
        {
            // Pointer X per entry, so the taxi sits just left of each centred label of a different
            // width.
            pointerPositionsX.Add(170);
            pointerPositionsX.Add(175);
            pointerPositionsX.Add(175);
            pointerPositionsX.Add(160);
            pointerPositionsX.Add(215);
            pointerPositionsX.Add(145);
            pointerPositionsX.Add(210);
            pointerPositionsX.Add(215);
            pointerPositionsX.Add(180);
            pointerPositionsX.Add(180);
            // Ten rows 45 pixels apart; the last, at 510, is the exit entry.
            menuEntryPosition.Add(105);
            menuEntryPosition.Add(150);
            menuEntryPosition.Add(195);
            menuEntryPosition.Add(240);
            menuEntryPosition.Add(285);
            menuEntryPosition.Add(330);
            menuEntryPosition.Add(375);
            menuEntryPosition.Add(420);
            menuEntryPosition.Add(465);
            menuEntryPosition.Add(510);

            mainElements.Add("Start Career");
            mainElements.Add("Multiplayer");
            mainElements.Add("Highscores");
            mainElements.Add("How To Play");
            mainElements.Add("Options");
            mainElements.Add("Buy Full Version");
            mainElements.Add("Medals");
            mainElements.Add("Credits");
            mainElements.Add("Other Games");
            mainElements.Add("Exit Game");

            // Six level rows 75 pixels apart, so drawChooseLevelMenu shows six levels at a time.
            chooseLevelMenuPosition.Add(155);
            chooseLevelMenuPosition.Add(230);
            chooseLevelMenuPosition.Add(305);
            chooseLevelMenuPosition.Add(380);
            chooseLevelMenuPosition.Add(455);
            chooseLevelMenuPosition.Add(530);
        }

        /// <summary>
        /// Stores the new active state and recomputes gameStillActive from the multiplayer play
        /// state. A single-player or local simultaneous game never counts as still running; any
        /// other multiplayer mode counts as running until all its players are game over.
        /// </summary>
        public void setActive(bool a)
        {
            // Medals are saved only when an inactive menu is being switched on; settings must
            // already be set by then.
            if (!active)
            {
                if (a == true)
                {
                    settings.saveMedals();
                }
            }
            active = a;
            //if singleplayer
            if (multiplayerMenu.playState == Multiplayer_Menu.PlayState.NONE)
            {
                gameStillActive = false;
            }
            //if local simultaneous
            else if (multiplayerMenu.playState == Multiplayer_Menu.PlayState.LOCAL_SIMULTANEOUS)
            {
                gameStillActive = false;
            }
            //if all players aren't game over
            else if (!multiplayerMenu.allPlayersGameOver())
            {
                gameStillActive = true;
            }
            //if all players are game over
            else
            {
                gameStillActive = false;
            }
        }

        public void setSelectedLevel(int nr)
        {
            selectedLevel = nr;
        }
        public bool getActive()
        {
            return active;
        }
        /// <summary>
        /// Only changes the count that initializeLevelPreview reads; no textures are loaded here.
        /// </summary>
        public void setNumberOfLevels(int nr)
        {
            numberOfLevels = nr;
        }
        public void setMenuType(MenuType m)
        {
            menuType = m;
        }
        public int getSelectedLevel()
        {
            return selectedLevel;
        }

        /// <summary>
        /// Stays true from the moment a level is confirmed until resetNewGame is called, so a
        /// caller polling it sees the request on every frame until then.
        /// </summary>
        public bool isNewGame()
        {
            return newGame;
        }
        public void resetNewGame()
        {
            newGame = false;
        }
        public void setSettings(Settings s)
        {
            settings = s;
        }


        #region SHOW NOT ALLOWED TO BUY WINDOW

        /// <summary>
        /// Draws nothing outside trial mode. Otherwise it draws the background, three lines of text
        /// and a white glyph placed in the gap of the third line, followed by the back hint.
        /// </summary>
        public void showNotAllowedToBuyWindow(SpriteBatch spriteBatch)
        {
            if (!Guide.IsTrialMode)
                return;

            // The background is drawn in its own sprite batch before the text, so the text lands
            // on top of it.
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
            spriteBatch.Draw(background, backgroundPosition, Color.AliceBlue);
            spriteBatch.End();

            textWriter.WriteText(400, 230, 0.6f, "This profile is not allowed to purchase content", spriteBatch, ALTANIA_XNA_TTF.Values.Middle);
            textWriter.WriteText(400, 300, 0.6f, "Please sign in with a XBOX LIVE profile", spriteBatch, ALTANIA_XNA_TTF.Values.Middle);
            textWriter.WriteText(400, 370, 0.6f, "Press     to sign in with another profile", spriteBatch, ALTANIA_XNA_TTF.Values.Middle);
            textWriter.setColor(Color.White);
            textWriter.WriteText(230, 370, 0.45f, "(", spriteBatch, ALTANIA_XNA_TTF.Values.Right);
            showBackToMainMenuButton(spriteBatch);
        
        }

        #endregion

        /// <summary>
        /// A toggles the highlighted option. Turning random music on or off also passes the new
        /// value to the music player's permission to play; the volume row ignores A because left
        /// and right change it.
        /// </summary>
        private void buttonPressedOptionsMenu()
        {
            switch (activeOptionMenuOption)
            {
                case OptionMenuOptions.FORCE_FEEDBACK:
                    {
                        settings.setForceFeedback(!settings.getForceFeedback());
                        break;
                    }
                case OptionMenuOptions.RANDOM_MUSIC:
                    {
                        settings.setRandomMusicBool(!settings.getRandomMusicBool());
                        altania_xbox_music.setGameIsAllowedToPlayMusic(settings.getRandomMusicBool());
                        break;
                    }
                case OptionMenuOptions.MUSIC_VOLUME:
                    {
                        break;
                    }

            }
        }
        /// <summary>
        /// Confirming an unlocked level records it, switches the menu off through setActive, hides
        /// the latest-result highlight and raises newGame; a locked level only sets
        /// showLevelIsLocked, and the chooser stays open.
        /// </summary>
        private void buttonPressedSelectLevelMenu()
        {
            if (settings.isUnlocked(activeChooseLevelNr))
            {
                showLevelIsLocked = false;
                selectedLevel = activeChooseLevelNr;
                setActive(false);
                highscore.setShowLatestResult(false);
                newGame = true;
                
            }
            else
            {
                showLevelIsLocked = true;
            }
        }

        /// <summary>
        /// Use this method to reset retrieve the alive return to main menu functionality. If called the menu will goto the start menu (main menu) and will be fully reset
        /// </summary>
        public void returnToMainMenu()
        {
            // Resets screen, highlight and pointer to the first main-menu entry;
            // activeChooseLevelNr and the multiplayer submenu are left as they are.
            menuType = MenuType.START_CAREER;
            activeMenuType = MenuType.START_CAREER;
            pointerPosition.X = pointerPositionsX[(int)activeMenuType];
            pointerPosition.Y = menuEntryPosition[(int)activeMenuType] - pointerTexture.Height / 2;
            // With the flag cleared, a later highscore screen shows the back-to-main-menu hint
            // instead of Continue.
            gameStillActive = false;
        }

        /// <summary>
        /// Acts on the highlighted main-menu entry; for most entries it only sets menuType to the
        /// same value so the matching screen is shown.
        /// </summary>
        private void buttonPressedMainMenu()
        {
            switch (activeMenuType)
            {
                // Starting a career opens the level chooser at the first level with Easy
                // difficulty and resets the multiplayer submenu.
                case MenuType.START_CAREER:
                    {
                        menuType = MenuType.CHOOSE_LEVEL_MENU;
                        activeChooseLevelNr = 0;
                        difficulty = Difficulty.Easy;
                        multiplayerMenu.reset();
                        break;
                    }
                case MenuType.MULTIPLAYER:
                    {
                        menuType = MenuType.MULTIPLAYER;
                        multiplayerMenu.setActive(true);                        
                        break;
                    }
                case MenuType.CHOOSE_LEVEL_MENU:
                    {
                        activeChooseLevelNr = 0;
                        menuType = MenuType.CHOOSE_LEVEL_MENU;
                        break;
                    }
                // Also tells the medals object to show its menu; the B handler in Update turns
                // that off again.
                case MenuType.MEDALS:
                    {
                        menuType = MenuType.MEDALS;
                        settings.medals.setShowMedalMenu(true);
                        break;
                    }
                case MenuType.HIGHSCORES_MENU:
                    {
                        menuType = MenuType.HIGHSCORES_MENU;
                        break;
                    }
                case MenuType.HELP:
                    {
                        // Help always opens on its first page.
                        menuType = MenuType.HELP;
                        showHelp1 = 0;
                        break;
                    }
                case MenuType.OPTIONS:
                    {
                        menuType = MenuType.OPTIONS;
                        break;
                    }
                case MenuType.BUY_FULL_VERSION_MENU:
                    {
                        // Opens the marketplace only when a profile is signed in on the
                        // controlling pad and may purchase content; otherwise the not-allowed
                        // overlay is raised. Either way the menu goes back to its first entry.
                        if(Gamer.SignedInGamers[controllingPlayer] != null && Gamer.SignedInGamers[controllingPlayer].Privileges.AllowPurchaseContent)
                        {
                            Guide.ShowMarketplace(controllingPlayer);
                        }
                        else
                        {
                            showNotAllowedToBuyWindowBool = true;
                        }
                        returnToMainMenu();
                        break;
                    }
                case MenuType.CREDITS_MENU:
                    {
                        menuType = MenuType.CREDITS_MENU;
                        break;
                    }
                case MenuType.OTHER_GAMES:
                    {
                        menuType = MenuType.OTHER_GAMES;
                        break;
                    }
                case MenuType.EXIT:
                    {
                        // In trial mode the exit entry opens the exit screen first; in the full
                        // version it ends the game at once.
                        if (Guide.IsTrialMode)
                        {
                            menuType = MenuType.EXIT;
                        }
                        else
                        {
                            myGame.Exit();
                            break;
                        }
                        break;
                    }
            }
        }
        /// <summary>
        /// Milliseconds the controlling pad has been idle, as counted in Update.
        /// </summary>
        public double getTimePassedWithoutInput()
        {
            return timePassedWithoutInput;
        }
        /// <summary>
        /// Attract mode is switched on from outside; Update switches it off on the first change of
        /// input on the controlling pad.
        /// </summary>
        public void setAttractMode(bool b)
        {
            attractMode = b;
        }

        public PlayerIndex getControllingPlayer()
        {
            return controllingPlayer;
        }


        /// <summary>
        /// Moves the pointer 0.25 pixels per call on each axis towards (700,520), independent of
        /// frame time. From X 170 it takes (700 - 170) / 0.25 = 2120 calls to reach 700, after
        /// which each call steps it back and forth around that value.
        /// </summary>
        public void updateAttractMode(GameTime gameTime)
        {

            if (pointerPosition.X < 700f)
                pointerPosition.X += 0.25f;
            else
                pointerPosition.X -= 0.25f;

            if (pointerPosition.Y < 520f)
                pointerPosition.Y += 0.25f;
            else
                pointerPosition.Y -= 0.25f;
        }

        #region UPDATE METHOD

        /// <summary>
        /// Stages run in a fixed order and several return early: multiplayer submenu, input
        /// polling, choice of controlling pad, highscore update, inactive check, name entry, idle
        /// counting, back, the not-allowed overlay, B on other pads, Y and Space, exit, and finally
        /// the 150 ms gated A, left, right, up and down handling.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            {
                
                // Only the full version delegates here; the return also skips the polling below,
                // so the stored pad and keyboard states keep their values from before the submenu
                // opened.
                if (multiplayerMenu.isActive() && !Guide.IsTrialMode)
                {
                    multiplayerMenu.Update(gameTime);
                    if (multiplayerMenu.menuState == Multiplayer_Menu.MenuState.BACK_TO_MAIN_MENU)
                    {
                        multiplayerMenu.setActive(false);
                        returnToMainMenu();
                    }
                    // Starting a multiplayer game makes the first listed pad the controlling
                    // player, stamps the switch time so the next 150 ms ignore navigation, and
                    // opens the level chooser.
                    if (multiplayerMenu.menuState == Multiplayer_Menu.MenuState.START_MULTIPLAYER_GAME)
                    {
                        multiplayerMenu.setActive(false);
                        setControllingPlayer(multiplayerMenu.gamePadList[0]);
                        lastMenuSwitchTime = gameTime.TotalGameTime.TotalMilliseconds;
                        menuType = MenuType.CHOOSE_LEVEL_MENU;
                    }
                    return;
                }

                #region INPUT CONTROLLER

                // Shifting current into previous before reading the new state is what the edge
                // tests below rely on; swapping the two lines would make every comparison see
                // equal states.
                previousKeyboardState = actualKeyboardState;
                actualKeyboardState = Keyboard.GetState();
                // Iterates PlayerIndex One to Four, which are list indices 0 to 3.
                for (PlayerIndex index = PlayerIndex.One; index <= PlayerIndex.Four; index++)
                {
                    previousState[(int)index] = currentState[(int)index];
                    currentState[(int)index] = GamePad.GetState(index);
                }
                // i only want the first pad that moves to be used
                if (menuType != MenuType.CHOOSE_LEVEL_MENU)
                {
                    // Any change in the state of an acceptable pad hands control to it; since the
                    // loop does not stop early, when several pads change in one frame the highest
                    // index among them is the one kept.
                    for (PlayerIndex index = PlayerIndex.One; index <= PlayerIndex.Four; index++)
                    {
                        if (IsAcceptablePad(index))
                        {
                            GamePadState previous = previousState[(int)index];

                            if (!previous.Equals(currentState[(int)index]))
                            {

                                controllingPlayer = index;
                            }
                        }
                    }
                }
                else
                {
                    // On the level chooser, control moves between pads only in a multiplayer mode;
                    // in single player the pad that opened the chooser keeps control.
                    if (multiplayerMenu.playState != Multiplayer_Menu.PlayState.NONE)
                    {
                        for (PlayerIndex index = PlayerIndex.One; index <= PlayerIndex.Four; index++)
                        {
                            if (IsAcceptablePad(index))
                            {
                                GamePadState previous = previousState[(int)index];

                                if (!previous.Equals(currentState[(int)index]))
                                {

                                    controllingPlayer = index;
                                }
                            }
                        }
                    }
                }
                // The highscore object is updated on every frame, including those where the menu
                // is inactive.
                highscore.Update();
                #endregion
                if (!active)
                {
                    return;
                }

                #region HIGHSCORE NAME ENTRY
                // An armed name entry takes all input until Enter; then the score goes into the
                // table, which the highscore screen shows.
                if (testWindowsHighscore)
                {
                    keyboardHighscoreInput.Update(gameTime);
                    if (keyboardHighscoreInput.isInputComplete())
                    {
                        testWindowsHighscore = false;
                        testHighscore(keyboardHighscoreInput.getInputString(), menuScore, menuPlayedLevels, menuStartingLevel);
                    }
                    return;
                }
                #endregion



                #region Idle / Attract Mode Test
                // Idle means the controlling pad's sticks, A, B, X, Y, Back, Start and D-pad are
                // unchanged since the last frame; triggers, shoulder buttons and the keyboard are
                // not compared, so keyboard use alone keeps the idle time growing.
                if (currentState[(int)controllingPlayer].ThumbSticks.Left.X == previousState[(int)controllingPlayer].ThumbSticks.Left.X
                    && currentState[(int)controllingPlayer].ThumbSticks.Left.Y == previousState[(int)controllingPlayer].ThumbSticks.Left.Y
                    && currentState[(int)controllingPlayer].ThumbSticks.Right.X == previousState[(int)controllingPlayer].ThumbSticks.Right.X
                    && currentState[(int)controllingPlayer].ThumbSticks.Right.Y == previousState[(int)controllingPlayer].ThumbSticks.Right.Y
                    && currentState[(int)controllingPlayer].Buttons.A == previousState[(int)controllingPlayer].Buttons.A
                    && currentState[(int)controllingPlayer].Buttons.B == previousState[(int)controllingPlayer].Buttons.B
                    && currentState[(int)controllingPlayer].Buttons.X == previousState[(int)controllingPlayer].Buttons.X
                    && currentState[(int)controllingPlayer].Buttons.Y == previousState[(int)controllingPlayer].Buttons.Y
                    && currentState[(int)controllingPlayer].Buttons.Back == previousState[(int)controllingPlayer].Buttons.Back
                    && currentState[(int)controllingPlayer].Buttons.Start == previousState[(int)controllingPlayer].Buttons.Start
                    && currentState[(int)controllingPlayer].DPad.Down == previousState[(int)controllingPlayer].DPad.Down
                    && currentState[(int)controllingPlayer].DPad.Left == previousState[(int)controllingPlayer].DPad.Left
                    && currentState[(int)controllingPlayer].DPad.Right == previousState[(int)controllingPlayer].DPad.Right
                    && currentState[(int)controllingPlayer].DPad.Up == previousState[(int)controllingPlayer].DPad.Up)
                {
                    // While the Guide is visible the count is reset before the frame time is
                    // added, so it stays at one frame's worth instead of growing.
                    if (Guide.IsVisible)
                    {
                        timePassedWithoutInput = 0;
                    }
                    timePassedWithoutInput += gameTime.ElapsedGameTime.TotalMilliseconds;
                    // Past 2000 ms of idle time the current pointer position is copied on every
                    // idle frame.
                    if (timePassedWithoutInput > 2000)
                    {
                        pointerPositionSave = pointerPosition;
                    }
                }
                else
                {
                    // Any compared change ends attract mode and restarts the idle count.
                    attractMode = false;
                    timePassedWithoutInput = 0;
                }
                


                if (attractMode)
                {
                    updateAttractMode(gameTime);
                }

                #endregion




                #region BACK TO MAIN MENU
                // B counts only on the frame it goes down, while Escape is read from a fresh
                // keyboard state and counts on every frame it is held.
                if (currentState[(int)controllingPlayer].Buttons.B == ButtonState.Pressed && previousState[(int)controllingPlayer].Buttons.B == ButtonState.Released
                    || Keyboard.GetState().IsKeyDown(Keys.Escape))
                {
                    //back to main menu
					if (multiplayerMenu.isActive())
					{
						multiplayerMenu.setActive(false);
                        returnToMainMenu();
					}
						// Leaving options stores the music volume as a whole percentage, so a
						// volume of 0.8 is saved as 80.
						if (menuType == MenuType.OPTIONS)
					{
						settings.setMusicVolume((int)(altania_xbox_music.getVolume() * 100));
					}
					if (menuType == MenuType.MEDALS)
					{
						settings.medals.setShowMedalMenu(false);
					}
					// From a highscore screen shown during a running multiplayer game, B switches
					// the menu off and flags the submenu so the game resumes.
					if (menuType == MenuType.HIGHSCORES_MENU)
					{
						if (gameStillActive)
						{
							active = false;
							gameStillActive = false;
							multiplayerMenu.backFromHighscoreMenu = true;
						}
					}
					if (menuType == MenuType.MULTIPLAYER && Guide.IsTrialMode)
					{
						multiplayerMenu.setActive(false);
						returnToMainMenu();
					}

					// Every screen except the main menu and other games drops back to the first
					// main-menu entry and resets the level highlight.
					if (menuType != MenuType.START_CAREER && menuType != MenuType.OTHER_GAMES)
                    {
                        menuType = MenuType.START_CAREER;
                        activeChooseLevelNr = 0;
                        activeMenuType = MenuType.START_CAREER;
                        pointerPosition.X = pointerPositionsX[(int)activeMenuType];
                        pointerPosition.Y = menuEntryPosition[(int)activeMenuType] - pointerTexture.Height / 2;
					}

                    // On the other-games screen the back step only happens when that screen's own
                    // buttonBPressed returns true.
                    if (menuType == MenuType.OTHER_GAMES && otherGames.buttonBPressed())
                    {
                        menuType = MenuType.START_CAREER;
                        activeChooseLevelNr = 0;
                        activeMenuType = MenuType.START_CAREER;
                        pointerPosition.X = pointerPositionsX[(int)activeMenuType];
                        pointerPosition.Y = menuEntryPosition[(int)activeMenuType] - pointerTexture.Height / 2;
					}

                    // B also dismisses the not-allowed overlay.
                    if (showNotAllowedToBuyWindowBool)
                    {
                        showNotAllowedToBuyWindowBool = false;
                    }

                } 
                #endregion

                #region NOT ALLOWED TO BUY

                // While the overlay is up, only Y acts: it opens the Guide sign-in with one pane
                // and closes the overlay; every handler below is skipped for that frame.
                if (showNotAllowedToBuyWindowBool)
                {
                    if (currentState[(int)controllingPlayer].Buttons.Y == ButtonState.Pressed && previousState[(int)controllingPlayer].Buttons.Y == ButtonState.Released)
                    {
                        Guide.ShowSignIn(1, false);
                        showNotAllowedToBuyWindowBool = false;
                    }
                    return;
                }
                #endregion

               
                //SecondPlayer controller input test
                //for left column pointer player 2 joins
                for (int i = 0; i <= 3; i++)
                {
                    if (GamePad.GetState((PlayerIndex)i).Buttons.B == ButtonState.Pressed
                        || Keyboard.GetState().IsKeyDown(Keys.Escape))
                    {
                        if (i != (int)controllingPlayer && menuType != MenuType.CHOOSE_LEVEL_MENU)
                        {
                            menuType = MenuType.START_CAREER;
                            activeChooseLevelNr = 0;
                            activeMenuType = MenuType.START_CAREER;
                            pointerPosition.X = pointerPositionsX[(int)activeMenuType];
                            pointerPosition.Y = menuEntryPosition[(int)activeMenuType] - pointerTexture.Height / 2;
                            multiplayerMenu.setActive(false);
                        }
                    }
                }


                #region HOW TO BUY - NEW UPDATED 

                // Y on the controlling pad or Space, each counted only on the frame it goes down.
                if (currentState[(int)controllingPlayer].Buttons.Y == ButtonState.Pressed && previousState[(int)controllingPlayer].Buttons.Y == ButtonState.Released
                || (Keyboard.GetState().IsKeyDown(Keys.Space) && previousKeyboardState.IsKeyUp(Keys.Space)))
                {
                    // From the trial exit screen or the multiplayer screen, Y opens the
                    // marketplace when the signed-in profile may purchase, otherwise it raises the
                    // not-allowed overlay. returnToMainMenu then sets menuType back to the first
                    // entry in both cases.
                    if (menuType == MenuType.EXIT || menuType == MenuType.MULTIPLAYER)
                    {
                        if(Gamer.SignedInGamers[controllingPlayer] != null && Gamer.SignedInGamers[controllingPlayer].Privileges.AllowPurchaseContent)
                        {
                            Guide.ShowMarketplace(controllingPlayer);
                            multiplayerMenu.setActive(false);
                            returnToMainMenu();
                        }
                        else
                        {
                            showNotAllowedToBuyWindowBool = true;
                            if (multiplayerMenu.isActive())
                            {
                                multiplayerMenu.setActive(false);
                                //back to buy menu
                                showNotAllowedToBuyWindowBool = true;
                                menuType = MenuType.BUY_FULL_VERSION_MENU;
                            }
                        }
                        returnToMainMenu();
                    }
                    if (menuType == MenuType.MULTIPLAYER && Guide.IsTrialMode)
                    {
                        if (Gamer.SignedInGamers[controllingPlayer] != null && Gamer.SignedInGamers[controllingPlayer].Privileges.AllowPurchaseContent)
                        {
                            Guide.ShowMarketplace(controllingPlayer);
                        }
                        else
                        {
                            showNotAllowedToBuyWindowBool = true;
                        }
                    }
                
                    // On the level chooser Y steps difficulty by one enum value, wrapping from
                    // Ultra back to Easy.
                    if (menuType == MenuType.CHOOSE_LEVEL_MENU)
                    {
                        if (difficulty == Difficulty.Ultra)
                        {
                            difficulty = Difficulty.Easy;
                        }
                        else
                            difficulty += 1;
                    }
                } 
#endregion

                // Back is read while held and Enter only on its down edge; either one ends the
                // game, but only on the exit screen.
                if (GamePad.GetState(controllingPlayer).Buttons.Back == ButtonState.Pressed || (actualKeyboardState.IsKeyDown(Keys.Enter) && previousKeyboardState.IsKeyUp(Keys.Enter)))
                {
                    if (menuType == MenuType.EXIT)
                    {                        
                        myGame.Exit();
                    }  
                }


                // The difference is negative once time has moved on, so it is below -150 when more
                // than 150 ms passed since the last step: a switch at 1000 ms and a frame at 1151
                // ms gives -151 and lets input through.
                if (lastMenuSwitchTime - gameTime.TotalGameTime.TotalMilliseconds < -150)
                {
                    // X on the options screen raises the one-shot flag read by
                    // getStorageDeviceDisconnectedCommand.
                    if ((currentState[(int)controllingPlayer].Buttons.X == ButtonState.Pressed && previousState[(int)controllingPlayer].Buttons.X == ButtonState.Released) && getMenuType() == MenuType.OPTIONS)
                    {
                        //try again
                        storageDeviceDisconnected = true;
                    }

                    #region BUTTON A
                    // A on the controlling pad or Enter, each counted only on the frame it goes
                    // down.
                    if ((currentState[(int)controllingPlayer].Buttons.A == ButtonState.Pressed && previousState[(int)controllingPlayer].Buttons.A == ButtonState.Released)
                    || (actualKeyboardState.IsKeyDown(Keys.Enter) && previousKeyboardState.IsKeyUp(Keys.Enter)))
                    {

                        #region BUTTON A PRESSED? = isPlayingWithKeyboard = FALSE
                        // Which device confirmed decides the hint style: a pad press selects
                        // button glyphs, an Enter press selects the keyboard texts in the show
                        // helper methods.
                        if (currentState[(int)controllingPlayer].Buttons.A == ButtonState.Pressed)
                        {
                            isPlayingWithKeyboard = false;
                        }
                        else
                        {
                            isPlayingWithKeyboard = true;
                        }
                        #endregion

                        // Stamping the time here makes the next confirm or move wait at least 150
                        // ms.
                        lastMenuSwitchTime = gameTime.TotalGameTime.TotalMilliseconds;
                        // During a running multiplayer game A on the highscore screen resumes the
                        // game, just as B does.
                        if (menuType == MenuType.HIGHSCORES_MENU)
                        {
                            if (gameStillActive)
                            {
                                active = false;
                                gameStillActive = false;
                                multiplayerMenu.backFromHighscoreMenu = true;
                            }
                        }

                        switch (menuType)
                        {
                            #region MAIN MENU
                            case MenuType.START_CAREER:
                                {
                                    buttonPressedMainMenu();
                                    // Any confirm on the main menu turns off the latest-result
                                    // highlight in the highscore table.
                                    highscore.setShowLatestResult(false);
                                    break;
                                }
                            #endregion
                            #region SELECT LEVEL
                            case MenuType.CHOOSE_LEVEL_MENU:
                                {
                                    buttonPressedSelectLevelMenu();
                                    break;
                                }
                            #endregion
                            #region OPTIONS MENU
                            case MenuType.OPTIONS:
                                {
                                    buttonPressedOptionsMenu();
                                    break;
                                }
                            #endregion
                            #region HELP MENU
                            case MenuType.HELP:
                                {
                                    // A steps through the three help pages, wrapping from page 2
                                    // back to page 0.
                                    showHelp1++;

                                    if (showHelp1 > 2)
                                    {
                                        showHelp1 = 0;
                                    }
                                    break;
                                }
                            #endregion
                            case MenuType.OTHER_GAMES:
                                {
                                    otherGames.buttonAPressed();
                                    break;
                                }
                            case MenuType.MULTIPLAYER:
                                {
                                    break;
                                }
                            case MenuType.HIGHSCORES_MENU:
                                {
                                    break;
                                }
                            case MenuType.EXIT:
                                break;
                        }
                    }
                    #endregion



                    #region MOVE POINTER LEFT
                    // Left fires once per push: either the stick crosses -0.15 on this frame or
                    // the D-pad left goes down. On options it lowers the volume only when the
                    // volume row is highlighted; on other games it moves that screen's pointer.
                    if (currentState[(int)controllingPlayer].ThumbSticks.Left.X <= -0.15f
                        && previousState[(int)controllingPlayer].ThumbSticks.Left.X > -0.15f
                        || (currentState[(int)controllingPlayer].DPad.Left == ButtonState.Pressed
                        && previousState[(int)controllingPlayer].DPad.Left == ButtonState.Released))
                    {
                        if (menuType == MenuType.OPTIONS && activeOptionMenuOption == OptionMenuOptions.MUSIC_VOLUME)
                        {
                            altania_xbox_music.setVolumeDown();
                        }
                        if (menuType == MenuType.OTHER_GAMES)
                        {
                            otherGames.pointerMoveLeft();
                        }
                    }
                    #endregion

                    #region MOVE POINTER RIGHT
                    // Right mirrors left with the +0.15 threshold, raising the volume or moving
                    // the other-games pointer.
                    if (currentState[(int)controllingPlayer].ThumbSticks.Left.X >= 0.15f
                        && previousState[(int)controllingPlayer].ThumbSticks.Left.X < 0.15f
                        || (currentState[(int)controllingPlayer].DPad.Right == ButtonState.Pressed
                        && previousState[(int)controllingPlayer].DPad.Right == ButtonState.Released))
                    {
                        if (menuType == MenuType.OPTIONS && activeOptionMenuOption == OptionMenuOptions.MUSIC_VOLUME)
                        {
                            altania_xbox_music.setVolumeUp();
                        }
                        if (menuType == MenuType.OTHER_GAMES)
                        {
                            otherGames.pointerMoveRight();
                        }
                    }
                    #endregion



                    #region POINTER MOVE DOWN
                    // Down is read while held rather than on an edge, so holding the stick below
                    // -0.25, the D-pad or the Down key repeats the step, at most once per 150 ms
                    // because the time is stamped just below.
                    if (currentState[(int)controllingPlayer].ThumbSticks.Left.Y <= -0.25f 
                        || GamePad.GetState(controllingPlayer).DPad.Down == ButtonState.Pressed
                        || Keyboard.GetState().IsKeyDown(Keys.Down))
                    {
                        lastMenuSwitchTime = gameTime.TotalGameTime.TotalMilliseconds;

                        if (menuType == MenuType.CHOOSE_LEVEL_MENU || menuType == MenuType.OPTIONS)
                        {
                            if (menuType == MenuType.CHOOSE_LEVEL_MENU)
                            {
                                // The level highlight stops at the last level,
                                // settings.getNrOfLevels() - 1, rather than wrapping.
                                activeChooseLevelNr += 1;
                                if (activeChooseLevelNr >= settings.getNrOfLevels())
                                {
                                    activeChooseLevelNr = settings.getNrOfLevels() - 1;
                                }
                            }
                            else
                            {
                                // The volume row can be reached only while random music is on;
                                // with it off, moving down from the music row wraps straight to
                                // force feedback.
                                switch (activeOptionMenuOption)
                                {
                                    case OptionMenuOptions.FORCE_FEEDBACK:
                                        {
                                            activeOptionMenuOption = OptionMenuOptions.RANDOM_MUSIC;
                                            break;
                                        }
                                    case OptionMenuOptions.RANDOM_MUSIC:
                                        {
                                            if (settings.getRandomMusicBool())
                                            {
                                                activeOptionMenuOption = OptionMenuOptions.MUSIC_VOLUME;
                                            }
                                            else
                                            {
                                                activeOptionMenuOption = OptionMenuOptions.FORCE_FEEDBACK;
                                            }
                                            break;
                                        }
                                    case OptionMenuOptions.MUSIC_VOLUME:
                                        {
                                            activeOptionMenuOption = OptionMenuOptions.FORCE_FEEDBACK;
                                            break;
                                        }
                                }

                            }

                        }
                        else
                        {                            
                            // Moves the highlight down one entry. In the full version the buy
                            // entry is stepped over, the chooser value is never highlighted, and
                            // anything at or past Count wraps to the top: EXIT (9) becomes 10, is
                            // bumped to 11, and wraps to START_CAREER.
                            activeMenuType++;

                            //if full version, skip the buy button
                            if (!Guide.IsTrialMode && activeMenuType == MenuType.BUY_FULL_VERSION_MENU)
                            {
                                activeMenuType++;
                            }

                            //no pointer for choose level menu
                            if (activeMenuType == MenuType.CHOOSE_LEVEL_MENU)
                            {
                                activeMenuType++;
                            } //no pointer for choose level menu



                            if ((int)activeMenuType >= mainElements.Count)
                            {
                                activeMenuType = MenuType.START_CAREER;
                            }
                            // In the full version the buy row is hidden and later entries are
                            // drawn one row higher, so the pointer uses the previous row's Y too;
                            // Medals (6) sits at menuEntryPosition[5], which is 330.
                            if (Guide.IsTrialMode || (int)activeMenuType <= 5)
                            {
                                pointerPosition.X = pointerPositionsX[(int)activeMenuType];
                                pointerPosition.Y = menuEntryPosition[(int)activeMenuType] - pointerTexture.Height / 2;
                            }
                            else
                            {
                                pointerPosition.X = pointerPositionsX[(int)activeMenuType];
                                pointerPosition.Y = menuEntryPosition[(int)activeMenuType - 1] - pointerTexture.Height / 2;
                            }

                        }
                    }
                    #endregion

                    #region POINTER MOVE UP
                    // Up reads a fresh pad state instead of currentState, and like down it repeats
                    // while held, limited by the 150 ms gate.
                    if (GamePad.GetState(controllingPlayer).ThumbSticks.Left.Y > 0.25f
                        || GamePad.GetState(controllingPlayer).DPad.Up == ButtonState.Pressed
                        || Keyboard.GetState().IsKeyDown(Keys.Up))
                    {
                        lastMenuSwitchTime = gameTime.TotalGameTime.TotalMilliseconds;
                        if (menuType == MenuType.CHOOSE_LEVEL_MENU || menuType == MenuType.OPTIONS)
                        {
                            if (menuType == MenuType.CHOOSE_LEVEL_MENU)
                            {
                                // The level highlight stops at the first level instead of
                                // wrapping.
                                activeChooseLevelNr -= 1;
                                if (activeChooseLevelNr < 0)
                                {
                                    activeChooseLevelNr = 0;
                                }
                            }
                            else
                            {
                                // Reverse of the down order; from force feedback it jumps to the
                                // volume row only while random music is on, otherwise to the music
                                // row.
                                switch (activeOptionMenuOption)
                                {
                                    case OptionMenuOptions.FORCE_FEEDBACK:
                                        {
                                            if (settings.getRandomMusicBool())
                                            {
                                                activeOptionMenuOption = OptionMenuOptions.MUSIC_VOLUME;
                                            }
                                            else
                                            {
                                                activeOptionMenuOption = OptionMenuOptions.RANDOM_MUSIC;
                                            }
                                            break;
                                        }
                                    case OptionMenuOptions.RANDOM_MUSIC:
                                        {
                                            activeOptionMenuOption = OptionMenuOptions.FORCE_FEEDBACK;
                                            break;
                                        }
                                    case OptionMenuOptions.MUSIC_VOLUME:
                                        {
                                            activeOptionMenuOption = OptionMenuOptions.RANDOM_MUSIC;
                                            break;
                                        }
                                }

                            }

                        }
                        else
                        {
                            // Moves the highlight up one entry. In the full version the buy entry
                            // is skipped, so Medals (6) goes to Options (4); going up from
                            // START_CAREER gives -1, which wraps to EXIT.
                            activeMenuType--;

                            //if full version, skip buy menu button when going up
                            if (!Guide.IsTrialMode && activeMenuType == MenuType.BUY_FULL_VERSION_MENU)
                            {
                                activeMenuType = activeMenuType - 1;
                            }
                            //no pointer for choose level menu
                            if (activeMenuType == MenuType.CHOOSE_LEVEL_MENU)
                            {
                                activeMenuType = activeMenuType - 1;
                            } 
                            if ((int)activeMenuType < 0)
                            {
                                activeMenuType = MenuType.EXIT;
                            }
                            // Same row shift as for moving down, so the pointer matches the label
                            // positions Draw uses in the full version.
                            if (Guide.IsTrialMode || (int)activeMenuType <= 5)
                            {
                                pointerPosition.X = pointerPositionsX[(int)activeMenuType];
                                pointerPosition.Y = menuEntryPosition[(int)activeMenuType] - pointerTexture.Height / 2;
                            }
                            else
                            {
                                pointerPosition.X = pointerPositionsX[(int)activeMenuType];
                                pointerPosition.Y = menuEntryPosition[(int)activeMenuType - 1] - pointerTexture.Height / 2;
                            }
                        }
                    }
                    #endregion

                }
            }
        }
        #endregion

        #region DRAW METHOD
        /// <summary>
        /// Draws the screen named by menuType, then the attract-mode text and the not-allowed
        /// overlay on top; while the multiplayer submenu is active it draws only that submenu.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch, GameTime gameTime)
        {
            if (multiplayerMenu.isActive())
            {
                multiplayerMenu.Draw(spriteBatch, gameTime);
                return;
            }

            switch (menuType)
            {
                #region MAIN MENU
                case MenuType.START_CAREER:
                    {
                        // Background and pointer share one sprite batch, drawn before any text so
                        // the labels appear over them.
                        spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
                        spriteBatch.Draw(background, backgroundPosition, Color.AliceBlue);
                        spriteBatch.Draw(pointerTexture, pointerPosition, Color.AliceBlue);
                        spriteBatch.End();

                        for (int i = 0; i < mainElements.Count; i++)
                        {
                            textWriter.setColor(menuTextColor);
                            // The colour is reset for every entry and then overridden for the
                            // highlighted one, so only one label uses the active colour.
                            if (i == (int)activeMenuType)
                            {
                                textWriter.setColor(menuColorActive);
                            }

                            // The buy entry, index 5, is hidden in the full version, and entries
                            // after it are drawn on the row above, matching the pointer placement
                            // in Update.
                            if (Guide.IsTrialMode || i != 5)
                            {
                                if (i != 10)
                                {
                                    if (Guide.IsTrialMode || i <= 5)
                                    {
                                        textWriter.WriteText(viewPortCenterX, menuEntryPosition[i], menuTextSize, mainElements[i], spriteBatch, ALTANIA_XNA_TTF.Values.Middle);
                                    }
                                    else
                                    {
                                        textWriter.WriteText(viewPortCenterX, menuEntryPosition[i - 1], menuTextSize, mainElements[i], spriteBatch, ALTANIA_XNA_TTF.Values.Middle);
                                    }
                                    // The saving-disabled warning is written inside the loop, once
                                    // per drawn entry, always at the same place.
                                    if (settings.getSavingDisabledBool())
                                    {
                                        textWriter.setColor(Color.Yellow);
                                        textWriter.WriteText(400, 530, 0.3f, "SAVING DISABLED - GO TO OPTIONS MENU TO CHOOSE A NEW STORAGE DEVICE", spriteBatch, ALTANIA_XNA_TTF.Values.Middle);
                                    }
                                }
                            }
                        }
                        break;
                    }
                #endregion
                #region CHOOSE LEVEL MENU
                case MenuType.CHOOSE_LEVEL_MENU:
                    {

                        drawChooseLevelMenu(spriteBatch);

                        break;
                    }
                #endregion
                case MenuType.MEDALS:
                    {
                        // The medals screen draws only a smaller back hint here, at (525,355).
                        showBackToMainMenuButton(spriteBatch, 525, 355, Color.Orange);
                        break;
                    }
                #region HIGHSCORES MENU
                case MenuType.HIGHSCORES_MENU:
                    {
                        // During name entry the highscore screen shows the background and the
                        // keyboard input instead of the table.
                        if (testWindowsHighscore)
                        {
                            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
                            spriteBatch.Draw(background, backgroundPosition, Color.White);
                            spriteBatch.End();
                            keyboardHighscoreInput.Draw(spriteBatch);
                            break;
                        }
                        highscore.Draw(spriteBatch);
                        // The hint follows gameStillActive: Continue while a multiplayer game can
                        // resume, otherwise back to main menu.
                        if (!gameStillActive)
                        {
                            showBackToMainMenuButton(spriteBatch);
                        }
                        else
                        {
                            showBackToGameButton(spriteBatch);
                        }
                        break;
                    }
                #endregion
                #region CREDITS MENU
                case MenuType.CREDITS_MENU:
                    {
                        credits.Draw(spriteBatch);
                        showBackToMainMenuButton(spriteBatch);
                        break;
                    } 
                #endregion
                #region GO TO OTHER MENU (OTHER GAMES)
                case MenuType.OTHER_GAMES:
                    {
                        otherGames.Draw(spriteBatch);
                        break;
                    } 
                #endregion
                #region HELP MENU
                case MenuType.HELP:
                    {
                        // The batch opened here is ended inside the case of the current page, so
                        // showHelp1 must stay within 0 to 2, which the wrap in Update keeps it.
                        spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
                        spriteBatch.Draw(background, backgroundPosition, Color.AliceBlue);
                        switch (showHelp1)
                        {
                            case 0:
                                {
                                    spriteBatch.Draw(help, helpPosition, Color.White);
                                    spriteBatch.End();
                                    showChooseButton(spriteBatch, "Show Instructions", 90, 510);
                                    break;
                                }
                            case 1:
                                {
                                    spriteBatch.Draw(help2, helpPosition2, Color.White);
                                    spriteBatch.End();
                                    showChooseButton(spriteBatch, "Show Instructions 2", 90, 510);
                                    break;
                                }
                            case 2:
                                {
                                    spriteBatch.Draw(help3, helpPosition3, Color.White);
                                    spriteBatch.End();
                                    showChooseButton(spriteBatch, "Show Controller", 90, 510);
                                    break;
                                }
                        }

                        showBackToMainMenuButton(spriteBatch);
                        break;
                    }
                #endregion
                case MenuType.OPTIONS:
                    {
                        //Background
                        spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
                        // Options rows sit at Y 160 for force feedback, 245 for music and 325 for
                        // volume; storage device texts fill 380 to 475.
                        spriteBatch.Draw(background, backgroundPosition, Color.White);
                        spriteBatch.End();

                        textWriter.setColor(menuTextColor);
                        textWriter.WriteText(viewPortCenterX, 80, "OPTIONS", spriteBatch, ALTANIA_XNA_TTF.Values.Middle);
                        textWriter.WriteText(viewPortCenterX - 100, 160, 0.75f, "Force Feedback: ", spriteBatch, ALTANIA_XNA_TTF.Values.Middle);
                        textWriter.setColor(Color.DarkGray);

                        // Storage texts read the disabled flag from the settings object and say
                        // whether a storage device must be chosen or can be changed.
                        if (settings.getSavingDisabledBool())
                        {
                            textWriter.WriteText(395, 380, 0.75f, "Press     to choose storage device", spriteBatch, ALTANIA_XNA_TTF.Values.Middle);
                            textWriter.WriteText(395, 435, 0.45f, "(If you have connected only one it will be auto selected)", spriteBatch, ALTANIA_XNA_TTF.Values.Middle);
                            textWriter.WriteText(395, 475, 0.5f, "SAVING HAS BEEN DISABLED", spriteBatch, ALTANIA_XNA_TTF.Values.Middle);
                        }
                        else
                        {
                            textWriter.WriteText(395, 380, 0.75f, "Press     to change storage device", spriteBatch, ALTANIA_XNA_TTF.Values.Middle);
                            textWriter.WriteText(395, 435, 0.5f, "(Only if you have connected more than one)", spriteBatch, ALTANIA_XNA_TTF.Values.Middle);
                            textWriter.WriteText(395, 475, 0.5f, "SAVING HAS BEEN ENABLED", spriteBatch, ALTANIA_XNA_TTF.Values.Middle);
                        }
                        textWriter.setColor(Color.White);
                        // White glyph written into the gap left in the storage-device line at Y
                        // 380.
                        textWriter.WriteText(225, 380, 0.45f, "&", spriteBatch, ALTANIA_XNA_TTF.Values.Right);

                        textWriter.setColor(menuTextColor);
                        textWriter.WriteText(300, 245, 0.75f, "Music:", spriteBatch, ALTANIA_XNA_TTF.Values.Middle);

                        // The volume value can only be highlighted while random music is on, the
                        // same condition that lets navigation reach the volume row; otherwise it
                        // is drawn in gray.
                        if (!settings.getRandomMusicBool())
                        {
                            textWriter.WriteText(330, 325, 0.75f, "Music Volume: ", spriteBatch, ALTANIA_XNA_TTF.Values.Middle);
                            textWriter.setColor(Color.Gray);
                            // Volume is scaled by 100 and truncated, so 0.5 is shown as 50.
                            textWriter.WriteText(540, 325, (int)(altania_xbox_music.getVolume() * 100), spriteBatch, ALTANIA_XNA_TTF.Values.Middle);
                        }
                        else
                        {
                            textWriter.WriteText(330, 325, 0.75f, "Music Volume: ", spriteBatch, ALTANIA_XNA_TTF.Values.Middle);
                            if (activeOptionMenuOption == OptionMenuOptions.MUSIC_VOLUME)
                            {
                                textWriter.setColor(menuColorActive);
                            }
                            textWriter.WriteText(540, 325, (int)(altania_xbox_music.getVolume() * 100), spriteBatch, ALTANIA_XNA_TTF.Values.Middle);
                        }



                        // The colour for each value is set just before writing it, so the
                        // highlighted row is drawn in the active colour and the others in the
                        // normal one.
                        if (activeOptionMenuOption == OptionMenuOptions.FORCE_FEEDBACK)
                        {
                            textWriter.setColor(menuColorActive);
                        }
                        else
                        {
                            textWriter.setColor(menuTextColor);
                        }
                        if (settings.getForceFeedback())
                        {
                            textWriter.WriteText(viewPortCenterX + 150, 160, 0.75f, "ON", spriteBatch, ALTANIA_XNA_TTF.Values.Middle);
                        }
                        else
                        {
                            textWriter.WriteText(viewPortCenterX + 150, 160, 0.75f, "OFF", spriteBatch, ALTANIA_XNA_TTF.Values.Middle);
                        }


                        if (activeOptionMenuOption == OptionMenuOptions.RANDOM_MUSIC)
                        {
                            textWriter.setColor(menuColorActive);
                        }
                        else
                        {
                            textWriter.setColor(menuTextColor);
                        }
                        if (settings.getRandomMusicBool())
                        {
                            textWriter.WriteText(viewPortCenterX + 150, 245, 0.75f, "ON", spriteBatch, ALTANIA_XNA_TTF.Values.Middle);
                        }
                        else
                        {
                            textWriter.WriteText(viewPortCenterX + 150, 245, 0.75f, "OFF", spriteBatch, ALTANIA_XNA_TTF.Values.Middle);
                        }



                        // Options draws both the back hint and a choose hint at (200,510).
                        showBackToMainMenuButton(spriteBatch);
                        showChooseButton(spriteBatch, "Choose", 200, 510);

                        break;
                    } 
                case MenuType.EXIT:
                    {
                        showExitMenu(spriteBatch);
                        break;
                    }
            }

            //IDLE ATTRACT MODE
            if (attractMode)
            {
                // Attract-mode text shows the idle time in milliseconds alongside the label.
                textWriter.WriteText(350, 90, "Attract Mode Active", (int)(timePassedWithoutInput), spriteBatch, ALTANIA_XNA_TTF.Values.Middle);
            }
            // The overlay is drawn last so it sits over whichever screen was drawn first.
            if (showNotAllowedToBuyWindowBool)
            {
                showNotAllowedToBuyWindow(spriteBatch);
            }
        }

        /// <summary>
        /// Pad players see a white glyph followed by the label near the bottom right; after
        /// confirming with Enter they see an Escape text lower down instead.
        /// </summary>
        public void showBackToMainMenuButton(SpriteBatch spriteBatch)
        {
            if (!isPlayingWithKeyboard)
            {
                textWriter.setColor(Color.White);
                textWriter.WriteText(463, 520, 0.45f, ")", spriteBatch, ALTANIA_XNA_TTF.Values.Right);
                textWriter.setColor(menuTextColor);
                textWriter.WriteText(593, 523, 0.45f, "Back To Main Menu", spriteBatch, ALTANIA_XNA_TTF.Values.Middle);
            }
            else
            {
                textWriter.setColor(menuTextColor);
                textWriter.WriteText(650, 555, 0.45f, "ESCAPE = Main Menu", spriteBatch, ALTANIA_XNA_TTF.Values.Middle);
            }
        }

        /// <summary>
        /// Same layout as the back hint but with a Continue label, used on the highscore screen
        /// while a game can resume; the keyboard text is the same Escape line.
        /// </summary>
        public void showBackToGameButton(SpriteBatch spriteBatch)
        {
            if (!isPlayingWithKeyboard)
            {
                textWriter.setColor(Color.White);
                textWriter.WriteText(520, 520, 0.45f, ")", spriteBatch, ALTANIA_XNA_TTF.Values.Right);
                textWriter.setColor(menuTextColor);
                textWriter.WriteText(590, 520, 0.45f, "Continue", spriteBatch, ALTANIA_XNA_TTF.Values.Middle);
            }
            else
            {
                textWriter.setColor(menuTextColor);
                textWriter.WriteText(650, 555, 0.45f, "ESCAPE = Main Menu", spriteBatch, ALTANIA_XNA_TTF.Values.Middle);
            }
        }

        /// <summary>
        /// Variant at a caller-chosen position and smaller scale, with the label placed 103 pixels
        /// right of the glyph; the keyboard text stays at its fixed place.
        /// </summary>
        public void showBackToMainMenuButton(SpriteBatch spriteBatch, int x, int y, Color color)
        {
            if (!isPlayingWithKeyboard)
            {
                textWriter.setColor(Color.White);
                textWriter.WriteText(x, y, 0.35f, ")", spriteBatch, ALTANIA_XNA_TTF.Values.Right);
                textWriter.setColor(menuTextColor);
                textWriter.WriteText(x + 103, y, 0.35f, "Back To Main Menu", spriteBatch, ALTANIA_XNA_TTF.Values.Middle);
            }
            else
            {
                textWriter.setColor(menuTextColor);
                textWriter.WriteText(650, 555, 0.45f, "ESCAPE = Main Menu", spriteBatch, ALTANIA_XNA_TTF.Values.Middle);
            }
        }

        /// <summary>
        /// Pad players get the glyph 28 pixels above y and the label 40 pixels to its right, drawn
        /// with plainDraw; keyboard players get one centred Enter text at (x, y).
        /// </summary>
        public void showChooseButton(SpriteBatch spriteBatch, string output, int x, int y)
        {
            if (!isPlayingWithKeyboard)
            {
                textWriter.setColor(Color.White);
                textWriter.plainDraw(x, y - 28, 0.45f, "'", spriteBatch, ALTANIA_XNA_TTF.Values.Right);
                textWriter.setColor(menuTextColor);
                textWriter.plainDraw(x + 40, y, 0.45f, output, spriteBatch, ALTANIA_XNA_TTF.Values.Middle);
            }
            else
            {
                textWriter.setColor(menuTextColor);
                textWriter.WriteText(x, y, 0.45f, "ENTER = " + output, spriteBatch, ALTANIA_XNA_TTF.Values.Middle);
            }
        }

        /// <summary>
        /// Draws its three lines and the back hint only while windows_showBuyFullVersionMenu is
        /// true.
        /// </summary>
        public void showWindowsBuyFullVersion(SpriteBatch spriteBatch)
        {
            if (windows_showBuyFullVersionMenu)
            {
                textWriter.setColor(Color.GreenYellow);
                textWriter.WriteText(380, 210, 0.65f, "Full version only available on", spriteBatch, ALTANIA_XNA_TTF.Values.Middle);
                textWriter.WriteText(380, 270, 0.65f, "XBOX Live Indie Game marketplace", spriteBatch, ALTANIA_XNA_TTF.Values.Middle);
                textWriter.WriteText(380, 330, 0.65f, "Visit www.indiegames.example for more information", spriteBatch, ALTANIA_XNA_TTF.Values.Middle);
                showBackToMainMenuButton(spriteBatch);

            }
        }

        /// <summary>
        /// Fixed-position choose hint at the bottom right, with its own Enter text for keyboard
        /// players.
        /// </summary>
        public void showChooseButton(SpriteBatch spriteBatch)
        {
            if (!isPlayingWithKeyboard)
            {
                textWriter.setColor(Color.White);
                textWriter.WriteText(520, 510, 0.45f, "'", spriteBatch, ALTANIA_XNA_TTF.Values.Right);
                textWriter.setColor(menuTextColor);
                textWriter.WriteText(580, 510, 0.45f, "Choose", spriteBatch, ALTANIA_XNA_TTF.Values.Middle);
            }
            else
            {
                textWriter.setColor(menuTextColor);
                textWriter.WriteText(650, 510, 0.45f, "ENTER to choose", spriteBatch, ALTANIA_XNA_TTF.Values.Middle);
            }
        }

        public void showDifficultyButton(SpriteBatch spriteBatch, int x, int y)
        {
            if (!isPlayingWithKeyboard)
            {
                textWriter.setColor(Color.White);
                textWriter.WriteText(x, y, 0.45f, "(", spriteBatch, ALTANIA_XNA_TTF.Values.Right);
            }
            else
            {
                textWriter.setColor(menuTextColor);
                textWriter.WriteText(640, 380, 0.45f, "SPACE to change difficulty", spriteBatch, ALTANIA_XNA_TTF.Values.Middle);
            }
            textWriter.setColor(menuTextColor);
            switch (difficulty)
            {
                case Difficulty.Easy:
                    {
                        textWriter.WriteText(x + 103, y, 0.45f, "Difficulty: Easy", spriteBatch, ALTANIA_XNA_TTF.Values.Middle);
                        textWriter.WriteText(x + 120, y + 30, 0.4f, "Highscore Multiplier = 100%", spriteBatch, ALTANIA_XNA_TTF.Values.Middle);
                        break;
                    }
                case Difficulty.Normal:
                    {
                        textWriter.WriteText(x + 96, y, 0.45f, "Difficulty: Pro", spriteBatch, ALTANIA_XNA_TTF.Values.Middle);
                        textWriter.WriteText(x + 120, y + 30, 0.4f, "Highscore Multiplier = 125%", spriteBatch, ALTANIA_XNA_TTF.Values.Middle);
                        break;
                    }
                case Difficulty.Ultra:
                    {
                        textWriter.WriteText(x + 132, y, 0.45f, "Difficulty: Developer", spriteBatch, ALTANIA_XNA_TTF.Values.Middle);
                        textWriter.WriteText(x + 120, y + 30, 0.4f, "Highscore Multiplier = 150%", spriteBatch, ALTANIA_XNA_TTF.Values.Middle);
                        break;
                    }
            }
        }
        
        /// <summary>
        /// The exit screen texture is drawn in its own batch, then the text and two white glyphs
        /// are placed over it.
        /// </summary>
        public void showExitMenu(SpriteBatch spriteBatch)
        {
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
            spriteBatch.Draw(exitMenuTexture, Vector2.Zero, Color.White);
            spriteBatch.End();
            textWriter.setColor(Color.LightGreen);
            textWriter.WriteText(400, 310, 0.6f, "Press       to buy the full version", spriteBatch, ALTANIA_XNA_TTF.Values.Middle);
            textWriter.WriteText(400, 360, 0.6f, "to get all 30 levels and", spriteBatch, ALTANIA_XNA_TTF.Values.Middle);
            textWriter.WriteText(400, 410, 0.6f, "challenge your friends in multiplayer games", spriteBatch, ALTANIA_XNA_TTF.Values.Middle);
            textWriter.WriteText(480, 510, 0.45f, "Exit Game", spriteBatch, ALTANIA_XNA_TTF.Values.Middle);
            textWriter.setColor(Color.White);
            textWriter.WriteText(285, 310, 0.6f, "(", spriteBatch, ALTANIA_XNA_TTF.Values.Right);
            textWriter.WriteText(390, 510, 0.7f, "#", spriteBatch, ALTANIA_XNA_TTF.Values.Right);
        }

        /// <summary>
        /// Shows a window of six levels that scrolls with the highlight. For activeChooseLevelNr 7,
        /// jumpX is 7 - 4 = 3, so levels 3 to 8 are listed and level 7 falls in row 4, at Y 455.
        /// </summary>
        public void drawChooseLevelMenu(SpriteBatch spriteBatch)
        {
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
            spriteBatch.Draw(background, backgroundPosition, Color.AliceBlue);
            spriteBatch.End();

            showBackToMainMenuButton(spriteBatch);
            showChooseButton(spriteBatch, "Choose", 445, 465);
            showDifficultyButton(spriteBatch, 460, 420);

            textWriter.setColor(Color.White);
            // White glyph just left of the Change Music label written below at (565,365).
            textWriter.WriteText(470, 365, 0.25f, "*", spriteBatch, ALTANIA_XNA_TTF.Values.Right);
            

            textWriter.setColor(menuTextColor);
            textWriter.WriteText(viewPortCenterX, 80, 0.8f, "Choose your starting Level", spriteBatch, ALTANIA_XNA_TTF.Values.Middle);
            // The line saying every start covers all levels is left out in local simultaneous
            // play.
            if (multiplayerMenu.playState != Multiplayer_Menu.PlayState.LOCAL_SIMULTANEOUS)
            {
                textWriter.WriteText(viewPortCenterX, 120, 0.5f, "(Wherever you start, a career always covers all 30 Levels)", spriteBatch, ALTANIA_XNA_TTF.Values.Middle);
            }

            textWriter.WriteText(565, 365, 0.35f, "Change Music", spriteBatch, ALTANIA_XNA_TTF.Values.Middle);
            int jumpX = 0;

            // The window starts scrolling once the highlight passes index 3, keeping it on the
            // fifth row while moving down.
            if (activeChooseLevelNr > 3)
            {
                jumpX = activeChooseLevelNr - 4;
            }
            int row = -1;

            // Clamps the window so it does not run past the last level; with 30 levels jumpX is at
            // most 24, so the last six are shown.
            if (jumpX + chooseLevelMenuPosition.Count > settings.getNrOfLevels())
            {
                jumpX = settings.getNrOfLevels() - chooseLevelMenuPosition.Count;
            }
            // With fewer than six levels the clamp above goes negative, so the window starts at 0
            // and rows past the last level draw no text.
            if (jumpX < 0)
            {
                jumpX = 0;
            }

            for (int i = jumpX; i < jumpX + chooseLevelMenuPosition.Count; i++)
            {
                row++;
                textWriter.setColor(menuTextColor);
                if (i == activeChooseLevelNr)
                {
                    textWriter.setColor(Color.Aquamarine);

                    spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
                    if (settings.isUnlocked(i))
                    {
                        // The pointer moves further left for locked levels because their label
                        // carries the extra locked text.
                        pointerPosition.X = 150;
                    }
                    else
                    {
                        pointerPosition.X = 80;
                    }
                    // Pointer Y is centred on the row of the highlighted level, not on its level
                    // index.
                    pointerPosition.Y = chooseLevelMenuPosition[row] - pointerTexture.Height / 2;
                    spriteBatch.Draw(pointerTexture, pointerPosition, Color.AliceBlue);

                    // Entry i + 1 is the preview loaded for level i + 1 by the second
                    // initializeLevelPreview, since entry 0 came from the single load during
                    // Initialize.
                    spriteBatch.Draw(levelPreviewList[i + 1], levelPreviewPositionList[0], Color.White);

                    spriteBatch.End();
                }
                // Rows past the last level are skipped, which only happens when there are fewer
                // levels than rows.
                if (i < settings.getNrOfLevels())
                {
                    if (settings.isUnlocked(i))
                    {
                        textWriter.WriteText(viewPortCenterX - 110, chooseLevelMenuPosition[row], 0.8f, "Level " + (i + 1), spriteBatch, ALTANIA_XNA_TTF.Values.Middle);
                    }
                    else
                    {
                        textWriter.setColor(Color.Gray);
                        textWriter.WriteText(viewPortCenterX - 110, chooseLevelMenuPosition[row], 0.8f, "Level " + (i + 1), "(locked)", spriteBatch, ALTANIA_XNA_TTF.Values.Middle);
                    }
                }
            }
        }


        #endregion
        #endregion

        #region REFERENCES
        /// <summary>
        /// Highlighted main-menu entry; it differs from menuType, which names the screen shown, and
        /// only up and down change it outside the resets to START_CAREER.
        /// </summary>
        private MenuType activeMenuType;
        private Difficulty difficulty;

        /// <summary>
        /// Zero-based index of the highlighted level, kept between 0 and settings.getNrOfLevels() -
        /// 1 by navigation and copied to selectedLevel on confirm.
        /// </summary>
        private int activeChooseLevelNr;
        //WINDOWS test highscore
        private bool testWindowsHighscore = false;
        /// <summary>
        /// Name entry widget; it is armed by setTestWindowsHighscore, and its finished string is
        /// entered into the table together with the three stored values below.
        /// </summary>
        private KeyboardHighscoreInput keyboardHighscoreInput;
        private float menuScore = 0f;
        private int menuStartingLevel = 0;
        private int menuPlayedLevels = 1;
        private bool newGame;

        /// <summary>
        /// Highlighted options row; it starts at FORCE_FEEDBACK and only moves while the options
        /// screen is shown.
        /// </summary>
        private OptionMenuOptions activeOptionMenuOption;
        /// <summary>
        /// Screen currently shown and handled; Update dispatches A presses on it and Draw switches
        /// on it.
        /// </summary>
        private MenuType menuType;
        /// <summary>
        /// Milliseconds without change on the controlling pad, reset on input and held near zero
        /// while the Guide is open.
        /// </summary>
        private double timePassedWithoutInput = 0f;
        private bool attractMode = false;

        private Texture2D exitMenuTexture;
        /// <summary>
        /// Set on each confirm: false after A on a pad, true after Enter; the show helpers use it
        /// to choose between glyph hints and keyboard texts.
        /// </summary>
        private bool isPlayingWithKeyboard = false;
        private bool windows_showBuyFullVersionMenu = false;
        /// <summary>
        /// While true, Update handles only B and Y for the overlay and Draw puts the not-allowed
        /// window over the current screen.
        /// </summary>
        private bool showNotAllowedToBuyWindowBool = false;

        private bool savingDisabled = false;
        /// <summary>
        /// Raised by X on the options screen and cleared when getStorageDeviceDisconnectedCommand
        /// reads it.
        /// </summary>
        private bool storageDeviceDisconnected = false;
        /// <summary>
        /// Public music player whose volume the options screen shows and changes.
        /// </summary>
        public ALTANIA_XBOX_Music altania_xbox_music;


        #endregion


    }
}
