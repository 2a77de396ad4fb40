using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Xunit;

namespace AstroTaxi.Tests
{
    public class GameTests
    {
        [Fact]
        public void StartsToTheMainMenuInTheTrial()
        {
            GameDriver game = new GameDriver(120);
            game.Wait(30);
            Assert.True(game.RunScript());
            Assert.True(game.Menu.getActive());
            Assert.Equal(Menu.MenuType.START_CAREER, game.Menu.getMenuType());
            Assert.True(Guide.IsTrialMode);
            Assert.True(game.Field<bool>("storageDeviceConnected"));
        }

        [Fact]
        public void CareerStartsFromTheChooseLevelScreen()
        {
            GameDriver game = new GameDriver(400);
            game.AttachPad()
                .Press(GameDriver.A)
                .Until(() => game.Menu.getMenuType() == Menu.MenuType.CHOOSE_LEVEL_MENU)
                .Press(GameDriver.Y)
                .Press(GameDriver.A)
                .Until(() => game.Level.isActive());
            Assert.True(game.RunScript());
            Assert.False(game.Menu.getActive());
            Assert.Equal(0, game.Level.getActiveLevel());
            Assert.Equal(Level.Difficulty.Normal, game.Level.difficulty);
        }

        [Fact]
        public void AttractModeFliesAfterTheMenuIdlesAndStopsOnInput()
        {
            GameDriver game = new GameDriver(400);
            Vector2 start = Vector2.Zero;
            game.AttachPad()
                .Until(() => game.Menu.getTimePassedWithoutInput() > 2000)
                .Do(() => start = game.Field<AttractMode>("attractMode").getPosition())
                .Wait(20)
                .Do(() => Assert.NotEqual(start, game.Field<AttractMode>("attractMode").getPosition()))
                .Press(GameDriver.Down)
                .Do(() => start = game.Field<AttractMode>("attractMode").getPosition())
                .Wait(5);
            Assert.True(game.RunScript());
            Assert.True(game.Menu.getTimePassedWithoutInput() < 2000);
            Assert.Equal(start, game.Field<AttractMode>("attractMode").getPosition());
        }
    

        /// <summary>
        /// One frame of flying the fares of the running level; true once its goals are met.
        /// </summary>
        static bool PlayLevel(GameDriver game, Autopilot pilot)
        {
            Level level = game.Level;
            Taxi taxi = level.taxi;
            Assert.False(taxi.isWrecked());
            if (level.isLevelGoalFulfilled())
            {
                game.SetAxis(0, 0);
                game.SetAxis(1, 0);
                return true;
            }
            int target = -1;
            foreach (Customer customer in GameDriver.Field<List<Customer>>(level, "customerList"))
            {
                if (customer.getCustomerID() == taxi.getCustomerInTaxi())
                {
                    target = customer.getGoalPlatformNr();
                }
                else if (target < 0 && !customer.getIsHappy() && taxi.getCustomerInTaxi() == -1)
                {
                    target = customer.getSpawnPlatformNr();
                }
            }
            if (target >= 0)
            {
                List<Platform> platforms = level.getLevelList()[level.getActiveLevel()].getPlatformList();
                float cruiseY = 600;
                foreach (Platform platform in platforms)
                {
                    cruiseY = Math.Min(cruiseY, platform.getPosition().Y - 80);
                }
                pilot.FlyTo(taxi, platforms[target], cruiseY);
            }
            return false;
        }

        [Fact]
        public void CareerLevelsArePlayedAdvancedAndUnlockedUntilTheTrialEnds()
        {
            GameDriver game = new GameDriver(6000);
            Autopilot pilot = new Autopilot(game);
            game.AttachPad()
                .Press(GameDriver.A)
                .Press(GameDriver.A)
                .Until(() => game.Level.isActive())
                .Until(() => PlayLevel(game, pilot))
                .Press(GameDriver.A)
                .Until(() => game.Level.getLevelFinished())
                .Press(GameDriver.A)
                .Until(() => game.Level.getActiveLevel() == 1)
                .Wait(5)
                .Do(() =>
                {
                    Assert.True(game.Settings.isUnlocked(1));
                    string saved = File.ReadAllText(Path.Combine(game.SaveFolder, "Astro Taxi 2 Settings", "AstroTaxi2Settings.sav"));
                    Assert.Contains("<boolean>true</boolean>\n    <boolean>true</boolean>", saved.Replace("\r", ""));
                })
                .Until(() => PlayLevel(game, pilot))
                .Press(GameDriver.A)
                .Until(() => game.Level.getLevelFinished())
                .Press(GameDriver.A)
                .Until(() => game.Menu.getActive());
            Assert.True(game.RunScript());
            Assert.Equal(Menu.MenuType.EXIT, game.Menu.getMenuType());
            Assert.False(game.Level.isActive());
            Assert.False(game.Settings.isUnlocked(2));
        }
    }
}
