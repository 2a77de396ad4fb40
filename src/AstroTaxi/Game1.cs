using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using GalteNix;

namespace AstroTaxi
{
    /// <summary>
    /// Starts the program: creates the sounds, the levels, the settings, the menu and the storage
    /// device, and hands control between the menu and a running game.
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        #region FIELDS

        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;

        SoundFx soundFx;
        Level level;
        Multiplayer_Level multiplayerLevel;
        Settings settings;
        Menu menu;
        ALTANIAStorageDevice storageDevice;
        AttractMode attractMode;

        /// <summary>
        /// Settings and highscores read the storage result, so nothing else runs before the first
        /// device is connected.
        /// </summary>
        bool storageDeviceConnected;
        bool musicSettingsApplied;

        /// <summary>
        /// Idle time of the menu after which the attract mode craft flies, the same 2000 ms after
        /// which the menu starts to track idleness.
        /// </summary>
        private const double attractModeDelay = 2000;

        /// <summary>
        /// Party mode: the index into the multiplayer menu's players whose turn it is. Players
        /// play their careers in turn, each until game over.
        /// </summary>
        int activePartyPlayer;

        GamePadState[] previousGamePadStates = new GamePadState[4];
        KeyboardState previousKeyboardState;

        #endregion

        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = 800;
            graphics.PreferredBackBufferHeight = 600;
            Content.RootDirectory = "Content";
        }

        #region INITIALIZE

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);

            soundFx = new SoundFx();
            soundFx.Initialize(this);
            level = new Level();
            level.initialize(this, soundFx);
            multiplayerLevel = new Multiplayer_Level();
            multiplayerLevel.initialize(this, soundFx);

            settings = new Settings();
            // Settings are sized by the level count, so the levels must be initialized before this
            // line.
            settings.Initialize(this, level.getNumberOfLevels());

            menu = new Menu();
            menu.Initialize(this, graphics.PreferredBackBufferWidth / 2);
            menu.setNumberOfLevels(level.getNumberOfLevels());
            menu.initializeLevelPreview();
            menu.setSettings(settings);
            menu.initializeHighscore();
            level.setSettings(settings);
            multiplayerLevel.setSettings(settings);

            storageDevice = new ALTANIAStorageDevice();
            storageDevice.Initialize(this);

            attractMode = new AttractMode();
            attractMode.initialize(this);
            attractMode.setSpeed(0.1f, 0.1f);
        }

        #endregion

        #region UPDATE

        protected override void Update(GameTime gameTime)
        {
            // Tried on every frame. Only a frame that connects hands the new device and result to
            // settings and menu.
            if (storageDevice.tryToConnectStorageDevice(menu.getControllingPlayer()))
            {
                settings.setDeviceAndResult(storageDevice.getDevice(), storageDevice.getResult());
                menu.setDeviceAndResult(storageDevice.getDevice(), storageDevice.getResult());
                // A device picked again after a change reads the settings and highscores it holds.
                if (storageDevice.getStorageDeviceWasDisconnected())
                {
                    storageDevice.setStorageDeviceWasDisconnected(false);
                    settings.load();
                    menu.loadHighscores();
                }
                // Never reset to false, so after the first connection Update no longer stops
                // early.
                storageDeviceConnected = true;
            }
            // Until then no input states are recorded, so the first frame after connecting
            // compares against default states.
            if (!storageDeviceConnected)
            {
                base.Update(gameTime);
                return;
            }
            settings.setSavingDisabledBool(storageDevice.getSavingDisabledBool());
            menu.setSavingDisabledBool(storageDevice.getSavingDisabledBool());
            // The menu's request only marks the device as gone; a later frame's connect call then
            // picks a new one and reloads.
            if (menu.getStorageDeviceDisconnectedCommand())
            {
                storageDevice.storageDeviceDisconnected();
            }

            settings.Update(gameTime);
            updateMusic(gameTime);

            if (menu.getActive())
            {
                menu.Update(gameTime);
                if (menu.getTimePassedWithoutInput() > attractModeDelay)
                {
                    menu.setAttractMode(true);
                    attractMode.update(gameTime);
                }
                if (multiplayerMenuBackFromHighscore())
                {
                    startNextPartyPlayer(gameTime);
                }
                if (menu.isNewGame())
                {
                    startNewGame(gameTime);
                }
            }
            else if (multiplayerLevel.isActive())
            {
                updateDuel(gameTime);
            }
            else if (level.isActive())
            {
                updateLevel(gameTime);
            }

            // Recorded after all game logic so buttonPressed compares with the frame before.
            // Moving this above the logic would hide every press.
            for (PlayerIndex index = PlayerIndex.One; index <= PlayerIndex.Four; index++)
            {
                previousGamePadStates[(int)index] = GamePad.GetState(index);
            }
            previousKeyboardState = Keyboard.GetState();
            base.Update(gameTime);
        }

        /// <summary>
        /// Game music follows the Options menu: the music switch and the volume of the media
        /// player, which the menu changes and the settings keep between runs.
        /// </summary>
        private void updateMusic(GameTime gameTime)
        {
            // Applied once: the saved volume is a percentage, so 70 becomes 0.7 for the media
            // player. Later menu changes are not read here again.
            if (!musicSettingsApplied)
            {
                musicSettingsApplied = true;
                MediaPlayer.Volume = settings.getMusicVolume() * 0.01f;
                menu.altania_xbox_music.setGameIsAllowedToPlayMusic(settings.getRandomMusicBool());
            }
            // The music switch is read on every frame, so turning it off in the options silences
            // random music at once.
            soundFx.setDisableMusic(!settings.getRandomMusicBool());
            soundFx.playRandomMusic(gameTime, menu.altania_xbox_music.getVolume());
            menu.altania_xbox_music.Update(gameTime);
        }

        /// <summary>
        /// True only on the frame the button or key goes down; holding it does not repeat. The
        /// keyboard counts for any player.
        /// </summary>
        private bool buttonPressed(PlayerIndex player, Buttons button, Keys key)
        {
            GamePadState gamePadState = GamePad.GetState(player);
            return (gamePadState.IsButtonDown(button) && previousGamePadStates[(int)player].IsButtonUp(button))
                || (Keyboard.GetState().IsKeyDown(key) && previousKeyboardState.IsKeyUp(key));
        }

        /// <summary>
        /// The flag is cleared on reading, so the next party player starts once per return from the
        /// highscores.
        /// </summary>
        private bool multiplayerMenuBackFromHighscore()
        {
            if (menu.multiplayerMenu.backFromHighscoreMenu)
            {
                menu.multiplayerMenu.backFromHighscoreMenu = false;
                return true;
            }
            return false;
        }

        #endregion

        #region START AND END OF A GAME

        private void startNewGame(GameTime gameTime)
        {
            // Cleared first, or isNewGame would start the same game again on the next frame.
            menu.resetNewGame();
            Multiplayer_Menu multiplayerMenu = menu.multiplayerMenu;
            if (multiplayerMenu.playState == Multiplayer_Menu.PlayState.LOCAL_SIMULTANEOUS)
            {
                startDuel(gameTime);
                return;
            }
            if (multiplayerMenu.playState == Multiplayer_Menu.PlayState.NONE)
            {
                startLevel(gameTime, menu.getControllingPlayer(), "+++Singleplayer+++");
                return;
            }
            // A party always begins with the first player in the menu's lists.
            activePartyPlayer = 0;
            startLevel(gameTime, multiplayerMenu.gamePadList[0], multiplayerMenu.playerNameList[0]);
        }

        private void startLevel(GameTime gameTime, PlayerIndex player, string name)
        {
            int selectedLevel = menu.getSelectedLevel();
            level.setDifficulty((Level.Difficulty)menu.getDifficultySettings());
            level.setIsPlayingWithKeyboard(menu.getIsPlayingWithKeyboard());
            level.setName(name);
            level.setControllingPlayer(player);
            // The active level is reset before switching, so a restart of the same level starts
            // clean.
            level.reset(level.getActiveLevel(), true);
            if (selectedLevel != level.getActiveLevel())
            {
                level.changeLevelTo(selectedLevel, gameTime);
            }
            else
            {
                level.startLevel(selectedLevel, gameTime);
            }
            // Stored one-based: choosing level index 0 records starting level 1.
            level.setStartingLevel(selectedLevel + 1);
            level.setPause(false);
            level.setActive(true);
        }

        /// <summary>
        /// Party mode: the next player takes a turn from the level chosen at the start.
        /// </summary>
        private void startNextPartyPlayer(GameTime gameTime)
        {
            activePartyPlayer++;
            startLevel(gameTime, menu.multiplayerMenu.gamePadList[activePartyPlayer], menu.multiplayerMenu.playerNameList[activePartyPlayer]);
        }

        private void updateLevel(GameTime gameTime)
        {
            level.Update(gameTime);
            // The trial's end takes priority: the level closes and the exit menu shows without
            // checking for game over.
            if (level.getEndOfTrialMode())
            {
                level.resetEndOfTrialMode();
                level.setActive(false);
                menu.setMenuType(Menu.MenuType.EXIT);
                menu.setActive(true);
                return;
            }
            // Only the level's own controlling player, or the keyboard, can advance.
            if (level.getLevelFinished() && buttonPressed(level.getControllingPlayer(), Buttons.A, Keys.Enter))
            {
                level.advanceToNextLevel(gameTime);
            }
            if ((level.getGameOver() || level.getTaxiOutOfLifes() || level.getPlayedThroughAllLevels())
                && buttonPressed(level.getControllingPlayer(), Buttons.Start, Keys.Escape))
            {
                level.setActive(false);
                if (menu.multiplayerMenu.playState != Multiplayer_Menu.PlayState.NONE)
                {
                    // In a party the finished player is marked inactive before the highscores
                    // show.
                    menu.multiplayerMenu.deactivatePlayer(activePartyPlayer);
                }
                showHighscores(level.getScore(), level.getNrOfPlayedLevels(), level.getStartingLevel());
            }
        }

        private void showHighscores(float score, int playedLevels, int startingLevel)
        {
            menu.setTestWindowsHighscore(score, playedLevels, startingLevel);
            menu.setMenuType(Menu.MenuType.HIGHSCORES_MENU);
            menu.setActive(true);
        }

        #endregion

        #region DUEL

        private void startDuel(GameTime gameTime)
        {
            Multiplayer_Menu multiplayerMenu = menu.multiplayerMenu;
            int selectedLevel = menu.getSelectedLevel();
            multiplayerLevel.setDifficulty((Multiplayer_Level.Difficulty)menu.getDifficultySettings());
            multiplayerLevel.setIsPlayingWithKeyboard(menu.getIsPlayingWithKeyboard());
            multiplayerLevel.setNrOfDuelLevels(multiplayerMenu.nrOfDuelLevels);
            multiplayerLevel.setNames(multiplayerMenu.playerNameList[0], multiplayerMenu.playerNameList[1]);
            // The player who picked the left side flies the first taxi.
            if (multiplayerMenu.hasSelectedLeftRight(0) <= multiplayerMenu.hasSelectedLeftRight(1))
            {
                multiplayerLevel.setControllingPlayers(multiplayerMenu.gamePadList[0], multiplayerMenu.gamePadList[1]);
            }
            else
            {
                multiplayerLevel.setControllingPlayers(multiplayerMenu.gamePadList[1], multiplayerMenu.gamePadList[0]);
            }
            multiplayerLevel.reset(multiplayerLevel.getActiveLevel(), true);
            if (selectedLevel != multiplayerLevel.getActiveLevel())
            {
                multiplayerLevel.changeLevelTo(selectedLevel, gameTime);
            }
            else
            {
                multiplayerLevel.startLevel(selectedLevel, gameTime);
            }
            multiplayerLevel.setStartingLevel(selectedLevel + 1);
            multiplayerLevel.setPause(false);
            multiplayerLevel.setActive(true);
        }

        private void updateDuel(GameTime gameTime)
        {
            multiplayerLevel.Update(gameTime);
            // In a duel the menu's controlling player, not either duel pad, confirms advancing and
            // leaving.
            if (multiplayerLevel.getLevelFinished() && buttonPressed(menu.getControllingPlayer(), Buttons.A, Keys.Enter))
            {
                multiplayerLevel.advanceToNextLevel(gameTime);
            }
            if (multiplayerLevel.getGameOver() && buttonPressed(menu.getControllingPlayer(), Buttons.Start, Keys.Escape))
            {
                multiplayerLevel.setActive(false);
                menu.returnToMainMenu();
                menu.setActive(true);
            }
        }

        #endregion

        #region DRAW

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);
            if (menu.getActive())
            {
                menu.Draw(spriteBatch, gameTime);
                // Same delay as in Update, so the craft is drawn only while it is being moved.
                if (menu.getTimePassedWithoutInput() > attractModeDelay)
                {
                    attractMode.Draw(gameTime, spriteBatch);
                }
            }
            else if (multiplayerLevel.isActive())
            {
                multiplayerLevel.Draw(gameTime, spriteBatch);
            }
            else if (level.isActive())
            {
                level.Draw(gameTime, spriteBatch);
            }
            // Drawn last, on top of the menu or the level.
            settings.Draw(spriteBatch);
            base.Draw(gameTime);
        }

        #endregion
    }
}
