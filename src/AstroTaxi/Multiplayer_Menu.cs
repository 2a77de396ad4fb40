/*
 * Runs the multiplayer setup screen: each frame Update polls all four gamepads, picks which pad is
 * in control, and turns button and thumbstick edges into moves through the MenuState state
 * machine, while Draw renders whatever screen that state names. Choosing controllers is handed to
 * an ALTANIA_ControllerSelector; while it is running, Update only forwards frames to it and
 * afterwards copies its result into gamePadList, playerNameList and playersActiveList. The public
 * lists, nrOfPlayers, nrOfDuelLevels, playState and menuState are the results of the menu.
 * Initialize must run first because it creates every list, and setActive(true) calls reset to
 * return to the overview.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalteNix;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;


namespace AstroTaxi
{
    public class Multiplayer_Menu
    {
        /// <summary>
        /// Screens of the menu. OVERVIEW is where reset starts; the two GAMEPAD_CHOICE states wait
        /// on the controller selector. Once START_MULTIPLAYER_GAME or BACK_TO_MAIN_MENU is set, the
        /// only handling Update gives it is B, which returns to OVERVIEW. Update never assigns
        /// LOCAL_SIMULTANEOUS or SHOW_COULD_NOT_BUY_WINDOW.
        /// </summary>
        public enum MenuState
        {
            OVERVIEW,
            LOCAL_SIMULTANEOUS,
            LOCAL_SIMULTANEOUS_GAMEPAD_CHOICE,
            LOCAL_SIMULTANEOUS_NR_OF_LEVELS,
            LOCAL_CONSECUTIVE,
            LOCAL_CONSECUTIVE_GAMEPAD_CHOICE,
            LOCAL_CONSECUTIVE_NR_OF_PLAYERS,
            BACK_TO_MAIN_MENU,
            START_MULTIPLAYER_GAME,
            SHOW_COULD_NOT_BUY_WINDOW,
        };

        /// <summary>
        /// Mode chosen by the X and Y presses in Update. It is NONE after reset and is not cleared
        /// when B returns to the overview.
        /// </summary>
        public enum PlayState
        {
            NONE,
            LOCAL_SIMULTANEOUS,
            LOCAL_CONSECUTIVE_SHARED_CONTROLLERS,
            LOCAL_CONSECUTIVE_OWN_CONTROLLER,
        };


        Game myGame;
        ALTANIA_XNA_TTF textWriter;

        ALTANIA_ControllerSelector controllerSelector;

        Texture2D background;

        Texture2D ownGamepadPic;
        Texture2D sharedGamepadPic;

        Texture2D partyModePic;
        Texture2D duelModePic;

        Vector2 ownGamepadPos;
        Vector2 sharedGamepadPos;

        Vector2 partyModePos;
        Vector2 partyModePos2;
        Vector2 duelModePos;

        bool active;
        
        Color menuColor = Color.DarkGray;
        Color menuColorActive = new Color(Color.Aquamarine.R, Color.Aquamarine.G, Color.Aquamarine.B);
		
		/// <summary>
		/// Pad whose input drives the menu. It starts as PlayerIndex.One, the enum default, until
		/// another acceptable pad changes state.
		/// </summary>
		PlayerIndex controllingPlayer;
		/// <summary>
		/// Pad states for the current and previous frame, indexed by (int)PlayerIndex from 0 to 3.
		/// Every button check compares the two lists, so a press counts only on the frame it goes
		/// from released to pressed.
		/// </summary>
		List<GamePadState> currentState;
		List<GamePadState> previousState;
		
		public bool backFromHighscoreMenu = false;

        Texture2D arrow;
        Vector2 arrowPos;

        public MenuState menuState;
        public PlayState playState;
        /// <summary>
        /// Per-player lists that share the same index: pad, still-active flag and display name.
        /// They are rebuilt from the controller selector, or filled from controllingPlayer in
        /// shared-controller mode.
        /// </summary>
        public List<PlayerIndex> gamePadList;
        List<bool> playersActiveList;
        public List<string> playerNameList;

        /// <summary>
        /// Player count for the shared-controller game, kept between 2 and 8 by the thumbstick
        /// code. Duel level count, clamped to 1..15.
        /// </summary>
        public int nrOfPlayers = 2;
        public int nrOfDuelLevels = 5;

        /// <summary>
        /// Time of the last accepted thumbstick step, in total game milliseconds. A new step is
        /// taken only 200 ms or more after it.
        /// </summary>
        double thumbStickLastMovement;
        double thumbStickTimeout = 200; // in ms

        /// <summary>
        /// Time of the last accepted A press. A presses closer together than 200 ms are ignored.
        /// </summary>
        double lastButtonPress;
        double buttonPressTimeout = 200;

        /// <summary>
        /// Loads the font, textures and screen positions and creates all lists. Without this call,
        /// reset and Update would dereference null lists.
        /// </summary>
        public void Initialize(Game g)
        {
            myGame = g;
            textWriter = new ALTANIA_XNA_TTF();
            textWriter.Initialize(myGame, "MenuFont");
            textWriter.addFont("xboxControllerSpriteFont");

            background = myGame.Content.Load<Texture2D>("graphics/background_space");
            ownGamepadPic = myGame.Content.Load<Texture2D>("graphics/Controller/own_gamepad");
            sharedGamepadPic = myGame.Content.Load<Texture2D>("graphics/Controller/share_gamepad");
            duelModePic = myGame.Content.Load<Texture2D>("graphics/Controller/Duel_Mode");
            partyModePic = myGame.Content.Load<Texture2D>("graphics/Controller/Party_Mode");
            arrow = myGame.Content.Load<Texture2D>("graphics/multiplayerMenuArrow");

            arrowPos = new Vector2(297f, 400f);

            ownGamepadPos = new Vector2(450, 100);
            sharedGamepadPos = new Vector2(150, 100);

            duelModePos = new Vector2(150, 100);
            partyModePos = new Vector2(450, 100);

            partyModePos2 = new Vector2(287, 100);

            currentState = new List<GamePadState>();
            previousState = new List<GamePadState>();

			// Creates one placeholder state per PlayerIndex so that Update can assign by index.
			// Default states report not connected.
			for(int i = 0; i <= 3; i++)
            {
				currentState.Add(new GamePadState());
				previousState.Add(new GamePadState());
			}
			
			gamePadList = new List<PlayerIndex>();
            playersActiveList = new List<bool>();
            playerNameList = new List<string>();

            controllerSelector = new ALTANIA_ControllerSelector();
            controllerSelector.Initialize(myGame);
		}

		/// <summary>
		/// Reads the state stored by the last Update rather than polling. Before the first Update
		/// it therefore returns false for every pad. A connected pad is accepted unless its type is
		/// one of the five instruments or devices listed.
		/// </summary>
		public bool IsAcceptablePad(PlayerIndex index)
        {
			if (currentState[(int)index].IsConnected)
            {
				var capabilities = GamePad.GetCapabilities(index);
                // Don't accept guitars, drum kits, etc
				if(capabilities.GamePadType != GamePadType.Guitar &&
				   capabilities.GamePadType != GamePadType.AlternateGuitar &&
				   capabilities.GamePadType != GamePadType.DancePad &&
				   capabilities.GamePadType != GamePadType.DrumKit &&
                   capabilities.GamePadType != GamePadType.Wheel)
				       return true;
			}
			return false;
		}



        public bool isActive()
        {
            return active;
        }

        /// <summary>
        /// Each activation goes through reset, so leaving and coming back to the menu always lands
        /// on the overview with default counts.
        /// </summary>
        public void setActive(bool act)
        {
            active = act;
            if(active)
                reset();
        }

        //Get selected left or right side.
        public int hasSelectedLeftRight(int nr)
        {
			// Maps player nr through gamePadList to that pad's side in the selector, giving 0 for
			// LEFT and 1 for anything else. nr must be a valid index into gamePadList.
			if(controllerSelector.sideSelectorList[(int)gamePadList[nr]] == ALTANIA_ControllerSelector.SideSelector.LEFT)
				return 0;
			return 1;
        }
		
		/// <summary>
		/// Out-of-range numbers are ignored, so callers may pass any index.
		/// </summary>
		public void deactivatePlayer(int nr)
		{
            if (nr < 0 || nr >= playersActiveList.Count)
                return;

            playersActiveList[nr] = false;
		}
		
		/// <summary>
		/// Returns true when no player is flagged active. This includes an empty list.
		/// </summary>
		public bool allPlayersGameOver()
		{
			for(int i = 0; i < playersActiveList.Count; i++)
			{
				if(playersActiveList[i])
					return false;
			}
			
			return true;
		}



        /// <summary>
        /// Runs once per frame, and only while active. The checks run in a fixed order: selector,
        /// result copy, polling, thumbstick, A, X, Y, B. The early returns in X and Y keep one
        /// press from acting on the state it just set.
        /// </summary>
        public void Update(GameTime gameTime)
		{
			if(!active)
				return;

            // While the selector is running, it receives every frame and the pad states below are
            // not refreshed. The first frame after it closes therefore compares against the states
            // from before it opened.
            if (controllerSelector.active && !controllerSelector.abortControllerSelection)
            {
                controllerSelector.Update(gameTime);
                return;
            }

            // Runs on the first frame after the selector closes in one of the choice states. Both
            // branches change menuState, so the copy happens only once. The lists are cleared
            // here, which replaces the entries reset put in.
            if (menuState == MenuState.LOCAL_CONSECUTIVE_GAMEPAD_CHOICE || menuState == MenuState.LOCAL_SIMULTANEOUS_GAMEPAD_CHOICE)
            {
                gamePadList.Clear();
                playersActiveList.Clear();
                playerNameList.Clear();
                // The selector's player numbers are 1-based, so i + 1 is passed. With two pads
                // selected, the names become Player 1 and Player 2.
                for (int i = 0; i < controllerSelector.getNrOfSelectedGamepads(); i++)
                {
                    playersActiveList.Add(true);
                    playerNameList.Add("Player " + (i + 1));
                    gamePadList.Add(controllerSelector.getActivePlayerNr(i + 1));
                }
                nrOfPlayers = gamePadList.Count;

                if (menuState == MenuState.LOCAL_CONSECUTIVE_GAMEPAD_CHOICE)
                {
                    menuState = MenuState.START_MULTIPLAYER_GAME;
                }
                else
                {
                    // Stamping lastButtonPress means an A press within the next 200 ms cannot also
                    // confirm the level-count screen.
                    lastButtonPress = gameTime.TotalGameTime.TotalMilliseconds;
                    menuState = MenuState.LOCAL_SIMULTANEOUS_NR_OF_LEVELS;
                }
            }

			// Moves each current state into the previous slot, then polls the pad again. This
			// keeps both lists aligned for edge detection.
			for(PlayerIndex i = PlayerIndex.One; i <= PlayerIndex.Four; i++)
            {
                previousState[(int)i] = currentState[(int)i];
                currentState[(int)i] = GamePad.GetState(i);
			}
			
			// The loop runs from One to Four, so when several acceptable pads change in the same
			// frame, the highest-numbered one takes control. If none change, controllingPlayer
			// keeps its value.
			for(PlayerIndex i = PlayerIndex.One; i <= PlayerIndex.Four; i++)
			{
                if (IsAcceptablePad(i))
                {
                    GamePadState old = previousState[(int)i];
                    if (!old.Equals(currentState[(int)i]))
                        controllingPlayer = i;
                }
			}

            // Acts only on the frame the stick crosses above 0.25, and only if 200 ms have passed
            // since the last step. Holding the stick therefore gives a single step.
            if (currentState[(int)controllingPlayer].ThumbSticks.Left.X > 0.25f &&
                previousState[(int)controllingPlayer].ThumbSticks.Left.X <= 0.25f)
            {
                if (thumbStickLastMovement + thumbStickTimeout <= gameTime.TotalGameTime.TotalMilliseconds)
                {
                    thumbStickLastMovement = gameTime.TotalGameTime.TotalMilliseconds;

                    switch (menuState)
                    {
                        // Levels stop at 15, so 15 plus a step stays 15.
                        case MenuState.LOCAL_SIMULTANEOUS_NR_OF_LEVELS:
                            nrOfDuelLevels++;
                            if (nrOfDuelLevels > 15)
                                nrOfDuelLevels = 15;
                            break;
                        // Players wrap around instead of clamping. A step from 8 gives 9, which
                        // becomes 2.
                        case MenuState.LOCAL_CONSECUTIVE_NR_OF_PLAYERS:
                            nrOfPlayers++;
                            if (nrOfPlayers > 8)
                                nrOfPlayers = 2;
                            break;
                    }
                }
            }

            // Mirror of the rightward check, with -0.25 as the threshold.
            if (currentState[(int)controllingPlayer].ThumbSticks.Left.X < -0.25f &&
                        previousState[(int)controllingPlayer].ThumbSticks.Left.X >= -0.25f)
            {
                if (thumbStickLastMovement + thumbStickTimeout <= gameTime.TotalGameTime.TotalMilliseconds)
                {
                    thumbStickLastMovement = gameTime.TotalGameTime.TotalMilliseconds;

                    switch (menuState)
                    {
                        // Levels stop at 1.
                        case MenuState.LOCAL_SIMULTANEOUS_NR_OF_LEVELS:
                            nrOfDuelLevels--;
                            if (nrOfDuelLevels < 1)
                                nrOfDuelLevels = 1;
                            break;
                        // Wraps the other way: a step down from 2 gives 1, which becomes 8.
                        case MenuState.LOCAL_CONSECUTIVE_NR_OF_PLAYERS:
                            nrOfPlayers--;
                            if (nrOfPlayers < 2)
                                nrOfPlayers = 8;
                            break;
                    }                    
                }
            }

            // Confirms the number screens. Other states do not react to A.
            if (currentState[(int)controllingPlayer].Buttons.A == ButtonState.Pressed
                        && previousState[(int)controllingPlayer].Buttons.A == ButtonState.Released)
            {
                // Check if buttons are pressed shortly enough after another, avoids jumping over options because of pressing a button too long.
                if (lastButtonPress + buttonPressTimeout <= gameTime.TotalGameTime.TotalMilliseconds)
                {
                    lastButtonPress = gameTime.TotalGameTime.TotalMilliseconds;

                    switch (menuState)
                    {
                        // The duel keeps the pads copied from the selector. Only the level count
                        // is confirmed here.
                        case MenuState.LOCAL_SIMULTANEOUS_NR_OF_LEVELS:
                            menuState = MenuState.START_MULTIPLAYER_GAME;
                            break;
                        case MenuState.LOCAL_CONSECUTIVE_NR_OF_PLAYERS:
                            // Shared-controller party: player 1's name was added by reset() and
                            // gets its pad here, so this loop starts at j = 1 and fills the rest
                            // with the same pad. For nrOfPlayers = 4 it adds players 2 to 4,
                            // giving four entries that all map to controllingPlayer.
                            gamePadList.Add(controllingPlayer);
                            for (int j = 1; j < nrOfPlayers; j++)
                            {
                                playersActiveList.Add(true);
                                playerNameList.Add("Player " + (j + 1));
                                gamePadList.Add(controllingPlayer);
                            }
                            menuState = MenuState.START_MULTIPLAYER_GAME;
                            break;
                    }
                }
            }

            // In OVERVIEW, X starts the simultaneous duel by opening the selector. The return
            // keeps Y and B from being read in the same frame. Because X is checked before Y,
            // pressing both in OVERVIEW picks the duel.
            if (currentState[(int)controllingPlayer].Buttons.X == ButtonState.Pressed
                        && previousState[(int)controllingPlayer].Buttons.X == ButtonState.Released)
            {
                switch (menuState)
                {
                    case MenuState.OVERVIEW:
                        menuState = MenuState.LOCAL_SIMULTANEOUS_GAMEPAD_CHOICE;
                        playState = PlayState.LOCAL_SIMULTANEOUS;
                        controllerSelector.activate(1, 1, 2);
                        return;

                    // X on the party screen chooses one shared controller. There is no return, so
                    // a B pressed in the same frame still sends the menu back to OVERVIEW.
                    case MenuState.LOCAL_CONSECUTIVE:
                        playState = PlayState.LOCAL_CONSECUTIVE_SHARED_CONTROLLERS;
                        menuState = MenuState.LOCAL_CONSECUTIVE_NR_OF_PLAYERS;
                        break;
                }
            }

            // In OVERVIEW, Y opens the party screen. On that screen, Y chooses one controller per
            // player and opens the selector with different arguments.
            if (currentState[(int)controllingPlayer].Buttons.Y == ButtonState.Pressed
                        && previousState[(int)controllingPlayer].Buttons.Y == ButtonState.Released)
            {
                switch (menuState)
                {
                    case MenuState.OVERVIEW:
                        menuState = MenuState.LOCAL_CONSECUTIVE;
                        return;
                    case MenuState.LOCAL_CONSECUTIVE:
                        menuState = MenuState.LOCAL_CONSECUTIVE_GAMEPAD_CHOICE;
                        playState = PlayState.LOCAL_CONSECUTIVE_OWN_CONTROLLER;
                        controllerSelector.activate(4, 4, 4);
                        return;
                }
            }

            // B leaves any screen for OVERVIEW, and from OVERVIEW it leaves the menu. Only
            // menuState changes; lists, counts and playState stay as they were until reset.
            if (currentState[(int)controllingPlayer].Buttons.B == ButtonState.Pressed
                        && previousState[(int)controllingPlayer].Buttons.B == ButtonState.Released)
            {
                if (menuState != MenuState.OVERVIEW)
                {
                    menuState = MenuState.OVERVIEW;
                }
                else
                {
                    menuState = MenuState.BACK_TO_MAIN_MENU;
                }
            }
		}

        
        

        /// <summary>
        /// Draws the background in its own batch, then the texts and pictures for the current
        /// state. In trial mode it draws only the upgrade message and returns. Update does not
        /// check trial mode.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch, GameTime gameTime)
        {
            if(!active)
                return;

            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
            spriteBatch.Draw(background, Vector2.Zero, Color.White);
            spriteBatch.End();

            textWriter.setColor(menuColorActive);

            // In trial mode every state draws this same message. Text calls ending in 1 draw
            // single characters next to the labels, with a separate colour.
            if (Guide.IsTrialMode)
            {                
                textWriter.WriteText(400, 300, 0.5f, "The multiplayer mode is only available in full version", spriteBatch, 0);
                textWriter.WriteText(380, 350, 0.5f, "Buy Game", spriteBatch, 0);
                textWriter.WriteText(430, 400, 0.5f, "Back to main menu", spriteBatch, 0);

                textWriter.setColor(Color.White);
                textWriter.WriteText(300, 350, 0.4f, "(", spriteBatch, 1);
                textWriter.WriteText(300, 400, 0.4f, ")", spriteBatch, 1);

                return;
            }
            // The two GAMEPAD_CHOICE states draw the selector. The number screens draw the mode
            // picture at partyModePos2, the arrow, and the current count, which the thumbstick
            // changes live.
            switch (menuState)
            {
                case MenuState.OVERVIEW:
                    {
                        spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
                        spriteBatch.Draw(duelModePic, duelModePos, Color.White);
                        spriteBatch.Draw(partyModePic, partyModePos, Color.White);
                        spriteBatch.End();

                        textWriter.setColor(Color.White);
                        textWriter.WriteText(275, 355, 0.4f, "&", spriteBatch, 1);
                        textWriter.WriteText(580, 355, 0.4f, "(", spriteBatch, 1);
                        textWriter.WriteText(600, 520, 0.4f, ")", spriteBatch, 1);

                        textWriter.setColor(menuColorActive);
                        textWriter.WriteText(400, 80, 0.5f, "Choose Multiplayer Mode", spriteBatch, 0);

                        textWriter.WriteText(275, 400, 0.5f, "Simultaneous", spriteBatch, 0);
                        textWriter.WriteText(275, 430, 0.5f, "2-Player battle", spriteBatch, 0);

                        textWriter.WriteText(580, 400, 0.5f, "Play one after another", spriteBatch, 0);

                        textWriter.WriteText(650, 520, 0.5f, "Back", spriteBatch, 0);
                    } break;

                case MenuState.LOCAL_CONSECUTIVE:
                    {
                        spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
                        spriteBatch.Draw(ownGamepadPic, ownGamepadPos, Color.White);
                        spriteBatch.Draw(sharedGamepadPic, sharedGamepadPos, Color.White);
                        spriteBatch.End();

                        textWriter.setColor(Color.White);
                        textWriter.WriteText(280, 340, 0.4f, "&", spriteBatch, 1);
                        textWriter.WriteText(580, 350, 0.4f, "(", spriteBatch, 1);
                        textWriter.WriteText(600, 520, 0.4f, ")", spriteBatch, 1);

                        textWriter.setColor(menuColorActive);
                        textWriter.WriteText(400, 80, 0.5f, "Party Mode", spriteBatch, 0);

                        textWriter.WriteText(275, 390, 0.5f, "All players share", spriteBatch, 0);
                        textWriter.WriteText(275, 425, 0.5f, "one controller", spriteBatch, 0);

                        textWriter.WriteText(580, 390, 0.5f, "Every player has", spriteBatch, 0);
                        textWriter.WriteText(580, 425, 0.5f, "a controller", spriteBatch, 0);

                        textWriter.WriteText(650, 520, 0.5f, "Back", spriteBatch, 0);
                    } break;

                case MenuState.LOCAL_CONSECUTIVE_GAMEPAD_CHOICE:
                    {
                        controllerSelector.Draw(spriteBatch, gameTime);
                        showContinueAndBackButtons(spriteBatch);
                    } break;

                case MenuState.LOCAL_SIMULTANEOUS_GAMEPAD_CHOICE:
                    {
                        controllerSelector.Draw(spriteBatch, gameTime);
                        showContinueAndBackButtons(spriteBatch); 
                    } break;

                case MenuState.LOCAL_SIMULTANEOUS:
                    {
                        //should never come here
                    } break;

                // Uses the duel picture at the centred position shared with the party count
                // screen.
                case MenuState.LOCAL_SIMULTANEOUS_NR_OF_LEVELS:
                    {
                        spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
                        spriteBatch.Draw(duelModePic, partyModePos2, Color.White);
                        spriteBatch.Draw(arrow, arrowPos, Color.White);
                        spriteBatch.End();

                        textWriter.setColor(menuColorActive);
                        textWriter.WriteText(412, 80, 0.5f, "2-Player Duel", spriteBatch, 0);

                        textWriter.WriteText(412, 350, 0.5f, "Goal: Select number of levels to win", spriteBatch, 0);
                        textWriter.WriteText(412, 440, 0.5f, nrOfDuelLevels, spriteBatch, 0);

                        showContinueAndBackButtons(spriteBatch);
                    }
                    break;

                // Shows nrOfPlayers as it changes with the thumbstick, from 2 to 8.
                case MenuState.LOCAL_CONSECUTIVE_NR_OF_PLAYERS:
                    {
                        spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
                        spriteBatch.Draw(partyModePic, partyModePos2, Color.White);
                        spriteBatch.Draw(arrow, arrowPos, Color.White);
                        spriteBatch.End();

                        textWriter.setColor(menuColorActive);
                        textWriter.WriteText(412, 80, 0.5f, "Shared controller game", spriteBatch, 0);                        
                        
                        textWriter.WriteText(412, 350, 0.5f, "How many players?", spriteBatch, 0);
                        textWriter.WriteText(412, 440, 0.5f, nrOfPlayers, spriteBatch, 0);

                        showContinueAndBackButtons(spriteBatch);
                    } break;
            }
        }

        /// <summary>
        /// Footer shared by the selector screens and both number screens.
        /// </summary>
        public void showContinueAndBackButtons(SpriteBatch spriteBatch)
        {
            textWriter.setColor(Color.White);
            textWriter.WriteText(150, 520, 0.4f, "'", spriteBatch, 1);
            textWriter.WriteText(225, 520, 0.5f, "Continue", spriteBatch, 0);
            textWriter.WriteText(595, 520, 0.4f, ")", spriteBatch, 1);
            textWriter.WriteText(645, 520, 0.5f, "Back", spriteBatch, 0);
        }
		
		/// <summary>
		/// Restores the overview and default counts. It leaves one active flag and one name with no
		/// pad, so the three lists differ in length until either the A press on the player-count
		/// screen adds the pad, or the selector path clears and rebuilds all three.
		/// </summary>
		public void reset()
		{
            nrOfPlayers = 2;
            playState = PlayState.NONE;
			menuState = MenuState.OVERVIEW;

            // Clear is called on lists created in Initialize, so reset needs Initialize to have
            // run first.
            playersActiveList.Clear();
            playersActiveList.Add(true);
            
            playerNameList.Clear();
            playerNameList.Add("Player1");
			
			gamePadList.Clear();

            nrOfDuelLevels = 5;
		}
    }
}
