/*
 * Drives the game through scripted pad and keyboard input to check the main menu, starting and
 * advancing a career, attract mode, game over, highscore entry, saving options and every main menu
 * entry. Each test builds a GameDriver, queues steps with Press, Until, Wait, Do, Type and Key,
 * then calls RunScript and asserts on the state it leaves. Lambdas given to Do and Until only run
 * while the script runs, so locals they assign are read only after RunScript. Private state is
 * read by name through GameDriver.Field. Tests about saving start a second GameDriver on the first
 * one's SaveFolder, so the second run loads what the first one wrote.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GalteNix;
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
            // Lets the game run unattended first, so startup, including the storage device check
            // asserted below, has happened before the checks.
            game.Wait(30);
            Assert.True(game.RunScript());
            Assert.True(game.Menu.getActive());
            Assert.Equal(Menu.MenuType.START_CAREER, game.Menu.getMenuType());
            Assert.True(Guide.IsTrialMode);
            Assert.True(game.Field<bool>("storageDeviceConnected"));
            // With no save file yet, one entry per level: none past the last one.
            Assert.False(game.Settings.isUnlocked(game.Level.getNumberOfLevels()));
        }

        [Fact]
        public void CareerStartsFromTheChooseLevelScreen()
        {
            GameDriver game = new GameDriver(800);
            int deepest = 0;
            bool lockedRefused = false;
            // From the top of the main menu, A opens the level list.
            game.AttachPads()
                .Press(GameDriver.A)
                .Until(() => game.Menu.getMenuType() == Menu.MenuType.CHOOSE_LEVEL_MENU);
            // Past the sixth level the list scrolls; the trial has level 8 locked.
            for (int i = 0; i < 7; i++)
            {
                game.Press(GameDriver.Down);
            }
            // Records the highlighted index after seven Downs; it must be 7, so the cursor moved
            // past the sixth entry. A on that locked level must leave the level list open.
            game.Do(() => deepest = GameDriver.Field<int>(game.Menu, "activeChooseLevelNr"))
                .Press(GameDriver.A)
                .Do(() => lockedRefused = game.Menu.getMenuType() == Menu.MenuType.CHOOSE_LEVEL_MENU);
            // Seven Ups bring the cursor back to index 0, the first level.
            for (int i = 0; i < 7; i++)
            {
                game.Press(GameDriver.Up);
            }
            // The checks below expect this to start level 0 on Normal difficulty with the menu
            // closed.
            game.Press(GameDriver.Y)
                .Press(GameDriver.A)
                .Until(() => game.Level.isActive());
            Assert.True(game.RunScript());
            Assert.Equal(7, deepest);
            Assert.True(lockedRefused);
            Assert.False(game.Menu.getActive());
            Assert.Equal(0, game.Level.getActiveLevel());
            Assert.Equal(Level.Difficulty.Normal, game.Level.difficulty);
        }

        [Fact]
        public void AttractModeFliesAfterTheMenuIdlesAndStopsOnInput()
        {
            GameDriver game = new GameDriver(400);
            Vector2 start = Vector2.Zero;
            // Waits until the menu has gone 2000 without input, then checks that the attract
            // flight moves over 20 frames.
            game.AttachPads()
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
            // The autopilot must never wreck the taxi; a wreck fails the test at once.
            Assert.False(taxi.isWrecked());
            if (level.isLevelGoalFulfilled())
            {
                // Centres both stick axes so the taxi stops steering once the goals are met.
                // Returning true ends the caller's Until.
                game.SetAxis(0, 0);
                game.SetAxis(1, 0);
                return true;
            }
            // Picks the platform to fly to. If a passenger is aboard, the target is that
            // passenger's goal platform. If the taxi is empty, it is the spawn platform of the
            // first unhappy customer in the list. If neither exists, the target stays -1.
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
            // With no target this frame leaves the stick as it was.
            if (target >= 0)
            {
                List<Platform> platforms = level.getLevelList()[level.getActiveLevel()].getPlatformList();
                // The cruise height is 80 above the highest platform (smallest Y), capped at 600.
                // For example, platforms at Y 300 and 500 give min(600, 220, 420) = 220.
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
            // A, A starts the first career level. The autopilot plays it, A and the finished
            // screen follow, and the script waits for level index 1.
            game.AttachPads()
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
                    // Finishing level 0 must unlock level 1 in memory and in the settings file.
                    Assert.True(game.Settings.isUnlocked(1));
                    string saved = File.ReadAllText(Path.Combine(game.SaveFolder, "Astro Taxi 2 Settings", "AstroTaxi2Settings.sav"));
                    // Removes carriage returns so the check does not depend on the line endings
                    // the writer used. The two adjacent true entries are the first two unlock
                    // flags.
                    Assert.Contains("<boolean>true</boolean>\n    <boolean>true</boolean>", saved.Replace("\r", ""));
                })
                .Until(() => PlayLevel(game, pilot))
                .Press(GameDriver.A)
                .Until(() => game.Level.getLevelFinished())
                .Press(GameDriver.A)
                .Until(() => game.Menu.getActive())
                .Wait(5);
            Assert.True(game.RunScript());
            // After the trial's second level the menu must come back on its EXIT screen, with
            // level index 2 still locked.
            Assert.Equal(Menu.MenuType.EXIT, game.Menu.getMenuType());
            // The first passenger earns the first medal, saved when the menu comes back.
            Assert.True(game.Settings.medals.hasEarned(0));
            Assert.Contains("<medal_1>true</medal_1>", File.ReadAllText(Path.Combine(game.SaveFolder, "Astro Taxi 2 Settings", "AstroTaxi2Settings.sav")));
            Assert.False(game.Level.isActive());
            Assert.False(game.Settings.isUnlocked(2));
        }
    

        [Fact]
        public void GameOverLeadsToTheHighscoresWithNoEntryForANonQualifyingScore()
        {
            GameDriver game = new GameDriver(3000);
            // Waits until newLevelTimer has run down, so the stick input that CrashAllLifes sends
            // reaches the taxi.
            game.AttachPads()
                .Press(GameDriver.A)
                .Press(GameDriver.A)
                .Until(() => game.Level.isActive() && GameDriver.Field<double>(game.Level, "newLevelTimer") <= 0);
            // Wrecks the taxi until no lives are left, using the shared helper from
            // MultiplayerTests.
            MultiplayerTests.CrashAllLifes(game, () => game.Level.taxi);
            game.Until(() => game.Level.getGameOver())
                .Press(GameDriver.Start)
                .Until(() => game.Menu.getActive());
            Assert.True(game.RunScript());
            Assert.True(game.Level.getTaxiOutOfLifes());
            Assert.False(game.Level.isActive());
            Assert.Equal(Menu.MenuType.HIGHSCORES_MENU, game.Menu.getMenuType());
            // The score of this short game must not arm the name entry.
            Assert.False(GameDriver.Field<bool>(game.Menu, "testWindowsHighscore"));
        }

        static List<Highscore.HighscoreData> Table(GameDriver game)
        {
            // Reaches the highscore list through two private fields: the menu's highscore object,
            // then its list.
            return GameDriver.Field<List<Highscore.HighscoreData>>(GameDriver.Field<Highscore>(game.Menu, "highscore"), "highscoreList");
        }

        /// <summary>
        /// Arms the entry as Game1 does at a game's end and types "Ab" (Shift, Backspace, Enter).
        /// </summary>
        static GameDriver TypeHighscoreName(GameDriver game)
        {
            return game.AttachPads()
                .Do(() =>
                {
                    // The three numbers become the entry's score, nrOfLevels and startingLevel, as
                    // the check in QualifyingScoreTypedInIsKeptInTheTableBetweenRuns shows.
                    game.Menu.setTestWindowsHighscore(12345, 3, 2);
                    game.Menu.setMenuType(Menu.MenuType.HIGHSCORES_MENU);
                })
                .Key(GameDriver.LeftShift, true)
                .Type('a')
                .Key(GameDriver.LeftShift, false)
                .Type('b', 'x', GameDriver.Backspace, GameDriver.Enter)
                .Wait(5);
        }

        [Fact]
        public void QualifyingScoreTypedInIsKeptInTheTableBetweenRuns()
        {
            GameDriver game = new GameDriver(600);
            // Guide.SimulateTrialMode is static, so it stays off for the rest of the script.
            Guide.SimulateTrialMode = false;
            TypeHighscoreName(game);
            Assert.True(game.RunScript());
            // Confirming the name must disarm the entry.
            Assert.False(GameDriver.Field<bool>(game.Menu, "testWindowsHighscore"));
            Assert.Contains(Table(game), entry => entry.name == "Ab" && entry.score == 12345 && entry.nrOfLevels == 3 && entry.startingLevel == 2);
            Assert.Contains("<name>Ab</name>", File.ReadAllText(Path.Combine(game.SaveFolder, "Astro Taxi 2 Highscores", "AstroTaxi2Highscores.sav")));

            // A second game on the same SaveFolder must load the saved table.
            GameDriver second = new GameDriver(60, game.SaveFolder);
            second.Wait(30);
            Assert.True(second.RunScript());
            Assert.Contains(Table(second), entry => entry.name == "Ab");
        }

        [Fact]
        public void TrialShowsTheLatestResultAndKeepsTheTable()
        {
            // Leaves trial mode as it is, so the entry is typed in the trial.
            GameDriver game = new GameDriver(600);
            TypeHighscoreName(game);
            Assert.True(game.RunScript());
            // In the trial the table is left unchanged and only the latest result is shown. No
            // highscore file may be written.
            Assert.DoesNotContain(Table(game), entry => entry.name == "Ab");
            Assert.True(GameDriver.Field<bool>(GameDriver.Field<Highscore>(game.Menu, "highscore"), "showLatestResult"));
            Assert.False(File.Exists(Path.Combine(game.SaveFolder, "Astro Taxi 2 Highscores", "AstroTaxi2Highscores.sav")));
        }

        [Fact]
        public void OptionsAreKeptInTheSettingsFileBetweenRuns()
        {
            GameDriver game = new GameDriver(600);
            IAsyncResult firstSelection = null;
            game.AttachPads()
                .Do(() => firstSelection = game.Field<ALTANIAStorageDevice>("storageDevice").getResult());
            // Four Downs reach OPTIONS, the fifth main menu entry.
            for (int i = 0; i < 4; i++)
            {
                game.Press(GameDriver.Down);
            }
            game.Press(GameDriver.A)
                .Until(() => game.Menu.getMenuType() == Menu.MenuType.OPTIONS)
                .Press(GameDriver.A)
                // X picks the storage device again, and the settings are read back from it.
                .Press(GameDriver.X)
                .Wait(5);
            Assert.True(game.RunScript());
            // A different result object means a new device selection ran. The device must not be
            // flagged as disconnected afterwards.
            Assert.NotSame(firstSelection, game.Field<ALTANIAStorageDevice>("storageDevice").getResult());
            Assert.False(game.Field<ALTANIAStorageDevice>("storageDevice").getStorageDeviceWasDisconnected());
            Assert.False(game.Settings.getForceFeedback());

            // Force feedback must still be off when a second game reads the same settings file.
            GameDriver second = new GameDriver(60, game.SaveFolder);
            second.Wait(30);
            Assert.True(second.RunScript());
            Assert.False(second.Settings.getForceFeedback());
        }

        [Fact]
        public void UnreadableSaveFilesAreClosedAfterEachTry()
        {
            GameDriver game = new GameDriver(60);
            // Writes malformed XML to both save files, so loading fails when the game starts.
            string[] files = { Path.Combine(game.SaveFolder, "Astro Taxi 2 Settings", "AstroTaxi2Settings.sav"),
                Path.Combine(game.SaveFolder, "Astro Taxi 2 Highscores", "AstroTaxi2Highscores.sav") };
            foreach (string file in files)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                File.WriteAllText(file, "<broken");
            }
            // Starts at -1, so the check fails if the Do step never runs.
            int open = -1;
            // Counts this process's open file descriptors on Linux that point at either save file.
            // Zero means each failed read closed its file.
            game.Wait(30).Do(() => open = Directory.GetFiles("/proc/self/fd").Count(fd => Array.IndexOf(files, new FileInfo(fd).LinkTarget) >= 0));
            Assert.True(game.RunScript());
            Assert.Equal(0, open);
        }
    

        [Fact]
        public void EveryMainMenuEntryOpensAndGoesBack()
        {
            // Main menu entries in screen order, so entry i is reached with i Downs from the top.
            Menu.MenuType[] opens = { Menu.MenuType.CHOOSE_LEVEL_MENU, Menu.MenuType.MULTIPLAYER, Menu.MenuType.HIGHSCORES_MENU,
                Menu.MenuType.HELP, Menu.MenuType.OPTIONS, Menu.MenuType.START_CAREER, Menu.MenuType.MEDALS,
                Menu.MenuType.CREDITS_MENU, Menu.MenuType.OTHER_GAMES, Menu.MenuType.EXIT };
            GameDriver game = new GameDriver(3000);
            game.AttachPads();
            for (int entry = 0; entry < opens.Length; entry++)
            {
                Menu.MenuType expected = opens[entry];
                // Starts from the top each round; this relies on B returning the cursor to the
                // first entry.
                for (int i = 0; i < entry; i++)
                {
                    game.Press(GameDriver.Down);
                }
                game.Press(GameDriver.A).Do(() => Assert.Equal(expected, game.Menu.getMenuType()));
                if (expected == Menu.MenuType.HELP)
                {
                    // The check expects A on the help screen to set showHelp1 to 1.
                    game.Press(GameDriver.A).Do(() => Assert.Equal(1, GameDriver.Field<int>(game.Menu, "showHelp1")));
                }
                if (expected == Menu.MenuType.OTHER_GAMES)
                {
                    // Right, Right, Left leaves the pointer one step right of where it started,
                    // which must be ASPHALT_JUNGLE.
                    game.Press(GameDriver.Right).Press(GameDriver.Right).Press(GameDriver.Left)
                        .Do(() => Assert.Equal(OtherGames.OtherGamesNumerator.ASPHALT_JUNGLE, GameDriver.Field<OtherGames.OtherGamesNumerator>(GameDriver.Field<OtherGames>(game.Menu, "otherGames"), "pointerNumerator")));
                }
                if (entry == 5)
                {
                    // Buy Full Version: nobody is signed in, so the refusal shows; Y asks for sign-in.
                    game.Do(() => Assert.True(GameDriver.Field<bool>(game.Menu, "showNotAllowedToBuyWindowBool")))
                        .Press(GameDriver.Y)
                        .Do(() => Assert.False(GameDriver.Field<bool>(game.Menu, "showNotAllowedToBuyWindowBool")));
                }
                // B from every entry, EXIT included, must return to the main menu.
                game.Press(GameDriver.B).Do(() => Assert.Equal(Menu.MenuType.START_CAREER, game.Menu.getMenuType()));
            }
            // The keyboard: Down, Enter and Escape.
            game.Type(GameDriver.DownKey)
                .Type(GameDriver.Enter)
                .Do(() => Assert.Equal(Menu.MenuType.MULTIPLAYER, game.Menu.getMenuType()))
                .Type(GameDriver.Escape)
                .Do(() => Assert.Equal(Menu.MenuType.START_CAREER, game.Menu.getMenuType()));
            Assert.True(game.RunScript());
        }
    }
}
