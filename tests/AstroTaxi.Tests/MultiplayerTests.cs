/*
 * Checks the full version's multiplayer modes with two attached pads. A local duel is run from the
 * Multiplayer menu to game over, and party players are checked to play their careers one after
 * another. ALTANIA_ControllerSelector's side lookups are checked directly, without a game.
 * CrashAllLifes is a frame-by-frame state machine that ends a game quickly by wrecking a taxi
 * until its lives run out. GameTests reuses it for its single-player game over.
 */
using System;
using System.Collections.Generic;
using GalteNix;
using Microsoft.Xna.Framework.GamerServices;
using Xunit;

namespace AstroTaxi.Tests
{
    /// <summary>
    /// The full version's Multiplayer entry; the tests switch the trial off themselves.
    /// </summary>
    public class MultiplayerTests
    {
        /// <summary>
        /// Down then A opens Multiplayer, the second main menu entry. Until waits for its submenu
        /// to be active.
        /// </summary>
        static GameDriver OpenMultiplayerMenu(GameDriver game)
        {
            // A static flag; once off, it stays off for the rest of the process unless something
            // sets it again.
            Guide.SimulateTrialMode = false;
            return game.AttachPads(2)
                .Press(GameDriver.Down)
                .Press(GameDriver.A)
                .Until(() => game.Menu.multiplayerMenu.isActive());
        }

        static GameDriver TiltStick(GameDriver game, float x, int pad = 0)
        {
            // A short push on the X axis of one pad, then the stick is centred and the game runs
            // on, so repeated calls give separate tilts rather than one held stick.
            return game.Do(() => game.SetAxis(0, x, pad)).Wait(3).Do(() => game.SetAxis(0, 0, pad)).Wait(15);
        }

        /// <summary>
        /// Up, gear up and down again: the taxi crashes, then Y recalls it, until all its lifes
        /// are gone.
        /// </summary>
        internal static GameDriver CrashAllLifes(GameDriver game, Func<Taxi> taxi, int pad = 0)
        {
            // The state survives between frames through the closure, because the Until lambda is
            // called once per frame.
            int state = 0;
            int since = 0;
            float startY = 0;
            return game.Until(() =>
            {
                // The taxi is fetched again every frame through the Func, so the current taxi
                // object is used each time.
                Taxi t = taxi();
                switch (state)
                {
                    // State 0 records the height and pushes the stick up (axis 1 at -1, with Y
                    // shrinking upwards).
                    case 0:
                        startY = t.getPosition().Y;
                        game.SetAxis(1, -1, pad);
                        state = 1;
                        break;
                    // State 1: once the taxi is 50 px above its start, it centres the stick and
                    // presses B.
                    case 1:
                        if (t.getPosition().Y < startY - 50)
                        {
                            game.SetAxis(1, 0, pad);
                            game.SetButton(GameDriver.B, true, pad);
                            state = 2;
                        }
                        break;
                    // State 2 releases B and waits for the wreck.
                    case 2:
                        game.SetButton(GameDriver.B, false, pad);
                        state = t.isWrecked() ? 3 : 2;
                        break;
                    // State 3 presses Y and notes the frame, so state 4 can time the recall.
                    case 3:
                        game.SetButton(GameDriver.Y, true, pad);
                        since = game.Frame;
                        state = 4;
                        break;
                    case 4:
                        game.SetButton(GameDriver.Y, false, pad);
                        if (t.getLifes() == 0)
                        {
                            return true;
                        }
                        // More than 10 frames after Y, a taxi that is flying again starts another
                        // climb (state 0). One still wrecked gets Y again (state 3). Otherwise the
                        // machine keeps waiting in state 4. A taxi that is never wrecked keeps the
                        // Until waiting.
                        state = !t.isWrecked() && game.Frame - since > 10 ? 0 : (t.isWrecked() && game.Frame - since > 10 ? 3 : 4);
                        break;
                }
                return false;
            });
        }

        [Fact]
        public void DuelIsStartedOnTheMultiplayerLevelAndFinished()
        {
            GameDriver game = new GameDriver(4000);
            OpenMultiplayerMenu(game)
                .Press(GameDriver.X)
                .Wait(5);
            // Pad 0 tilts left and pad 1 tilts right, so the two pads take opposite sides.
            TiltStick(game, -1, 0);
            TiltStick(game, 1, 1);
            game.Press(GameDriver.A)
                .Until(() => game.Menu.multiplayerMenu.menuState == Multiplayer_Menu.MenuState.LOCAL_SIMULTANEOUS_NR_OF_LEVELS);
            // Four left tilts on the number of levels must leave nrOfDuelLevels at 1.
            for (int i = 0; i < 4; i++)
            {
                TiltStick(game, -1);
            }
            game.Press(GameDriver.A)
                .Until(() => game.Menu.getMenuType() == Menu.MenuType.CHOOSE_LEVEL_MENU)
                .Press(GameDriver.A)
                .Until(() => game.Duel.isActive())
                .Do(() =>
                {
                    Assert.False(game.Level.isActive());
                    Assert.Equal(1, game.Menu.multiplayerMenu.nrOfDuelLevels);
                    Assert.Equal("Player 1", game.Duel.multiplayer_PlayerData1.playerName);
                    Assert.Equal(Microsoft.Xna.Framework.PlayerIndex.Two, game.Duel.multiplayer_PlayerData2.playerIndex);
                    // One player's money and the other's passengers do not end the level.
                    LevelAssets assets = game.Duel.getLevelList()[game.Duel.getActiveLevel()];
                    // Gives player one the money goal many times over and player two the passenger
                    // goal. The level still must not count as fulfilled, then player two's count
                    // is reset so the duel continues.
                    game.Duel.multiplayer_PlayerData1.taxi.addMoney(assets.getMoneyLimit() * 1000);
                    game.Duel.multiplayer_PlayerData2.drivenCustomers = assets.getCustomerLimit();
                    Assert.False(game.Duel.isLevelGoalFulfilled());
                    game.Duel.multiplayer_PlayerData2.drivenCustomers = 0;
                })
                .Wait(160);
            // Both taxis are crashed in turn on their own pads; then the finished screen, game
            // over and Start lead back to the main menu.
            CrashAllLifes(game, () => game.Duel.multiplayer_PlayerData1.taxi, 0);
            CrashAllLifes(game, () => game.Duel.multiplayer_PlayerData2.taxi, 1)
                .Until(() => game.Duel.getLevelFinished())
                .Press(GameDriver.A)
                .Until(() => game.Duel.getGameOver())
                .Press(GameDriver.Start)
                .Until(() => game.Menu.getActive());
            Assert.True(game.RunScript());
            Assert.False(game.Duel.isActive());
            // The checks expect player one to be credited with the level.
            Assert.Equal(1, game.Duel.multiplayer_PlayerData1.levelsWon);
            Assert.Equal(Menu.MenuType.START_CAREER, game.Menu.getMenuType());
        }

        [Fact]
        public void SideLookupsFallBackToTheOtherSideAndThrowWhenNoPadHasOne()
        {
            ALTANIA_ControllerSelector selector = new ALTANIA_ControllerSelector();
            // Four entries, each left at the enum's default value, so no pad is on the left side.
            selector.sideSelectorList = new List<ALTANIA_ControllerSelector.SideSelector>(new ALTANIA_ControllerSelector.SideSelector[4]);
            // Assert.Throws requires exactly Exception, not a subclass.
            Assert.Throws<Exception>(() => selector.getLeftPlayer());
            // With only pad index 2 set to LEFT, asking for the right player must fall back to
            // that pad, PlayerIndex.Three.
            selector.sideSelectorList[2] = ALTANIA_ControllerSelector.SideSelector.LEFT;
            Assert.Equal(Microsoft.Xna.Framework.PlayerIndex.Three, selector.getRightPlayer());
        }

        [Fact]
        public void PartyPlayersPlayTheirCareersInTurn()
        {
            GameDriver game = new GameDriver(5000);
            // The checks below expect Y, X and A on this menu to set up a party that starts on the
            // level list.
            OpenMultiplayerMenu(game)
                .Press(GameDriver.Y)
                .Press(GameDriver.X)
                .Wait(15)
                .Press(GameDriver.A)
                .Until(() => game.Menu.getMenuType() == Menu.MenuType.CHOOSE_LEVEL_MENU)
                .Press(GameDriver.A)
                .Until(() => game.Level.isActive())
                .Do(() => Assert.Equal("Player1", GameDriver.Field<string>(game.Level, "playerName")))
                .Wait(160);
            // After the first player's game over, Start opens the highscores while the party is
            // still on, and A starts the next player's career.
            CrashAllLifes(game, () => game.Level.taxi)
                .Press(GameDriver.Start)
                .Until(() => game.Menu.getMenuType() == Menu.MenuType.HIGHSCORES_MENU)
                .Do(() => Assert.True(GameDriver.Field<bool>(game.Menu, "gameStillActive")))
                .Press(GameDriver.A)
                .Until(() => game.Level.isActive())
                .Do(() => Assert.Equal("Player 2", GameDriver.Field<string>(game.Level, "playerName")))
                .Wait(160);
            CrashAllLifes(game, () => game.Level.taxi)
                .Press(GameDriver.Start)
                .Until(() => game.Menu.getActive());
            Assert.True(game.RunScript());
            // After both careers the party reports all players done, and gameStillActive is
            // cleared.
            Assert.True(game.Menu.multiplayerMenu.allPlayersGameOver());
            Assert.Equal(Menu.MenuType.HIGHSCORES_MENU, game.Menu.getMenuType());
            Assert.False(GameDriver.Field<bool>(game.Menu, "gameStillActive"));
        }
    }
}
