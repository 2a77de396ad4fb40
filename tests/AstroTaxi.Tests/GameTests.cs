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
    }
}
