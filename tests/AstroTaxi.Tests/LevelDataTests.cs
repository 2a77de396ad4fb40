/*
 * Loads the shipped level list and checks each level's data. It then builds a new level through
 * the editor API, saves it, appends it to the list, and reads it back through a separate Level.
 * Along the way it checks that a slow Movable keeps fractional movement, and that changeLevelTo
 * falls back to level 0. The list file is restored and the new level file is deleted in finally,
 * even when an assertion fails.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework;
using Xunit;

namespace AstroTaxi.Tests
{
    public class LevelDataTests
    {
        [Fact]
        public void LevelListLoadsAndEditedLevelsLoadBack()
        {
            // The editor writes next to the game, here the test's own copy of Content.
            string listFile = Path.Combine(AppContext.BaseDirectory, "Content/Level/Levels.n1crt");
            // Keeps the list as shipped, so the finally block can undo the append done by
            // saveLevelNameList.
            string shippedList = File.ReadAllText(listFile);
            string newLevel = new AssetNames().getNewLevelName(31);
            GameDriver game = new GameDriver(60);
            // Initialized only after the save inside the script, so it reads the 31-entry list.
            Level reloaded = new Level();
            game.Wait(2).Do(() =>
            {
                // The shipped list holds 30 levels; each needs at least two platforms and positive
                // customer and time limits.
                Assert.Equal(30, game.Level.getNumberOfLevels());
                foreach (LevelAssets assets in game.Level.getLevelList())
                {
                    assets.reloadLevelData();
                    Assert.True(assets.getPlatformList().Count >= 2);
                    Assert.True(assets.getCustomerLimit() > 0 && assets.getTimeLimit() > 0);
                }

                LevelAssets edited = new LevelAssets();
                edited.InitializeNewLevel(game, "graphics/background_space", "graphics/hud");
                // makeNewObject returns the new object's index, which the later change calls use
                // to address it.
                int platform = edited.makeNewObject(LevelAssets.LevelAssetNumerator.PLATFORM);
                edited.changeObjectPosition(LevelAssets.LevelAssetNumerator.PLATFORM, platform, 200, 300);
                edited.changeObjectTexture(LevelAssets.LevelAssetNumerator.PLATFORM, platform, "graphics/platform3");
                int border = edited.makeNewObject(LevelAssets.LevelAssetNumerator.BORDER);
                edited.changeObjectPosition(LevelAssets.LevelAssetNumerator.BORDER, border, 20, 40);
                edited.saveLevel(newLevel);
                game.Level.saveLevelNameList(newLevel);
                // The fresh Level re-reads the list file, which now ends with the new level.
                reloaded.initialize(game, game.Field<SoundFx>("soundFx"));

                // A slow object keeps the fractions: 60 frames of 16 ms move it 9.6 px each way.
                Movable movable = new Movable();
                movable.Initialize(game, new AssetNames().getFirstMovableName());
                // Per 16 ms frame the object moves 0.16 px. The asserted 290.4 and 309.6 imply a
                // start at (300, 300) after Initialize.
                movable.setSpeed(new Vector2(-0.01f, 0.01f));
                for (int i = 0; i < 60; i++)
                {
                    // Total time stays zero; only the 16 ms elapsed per call drives movement.
                    movable.Update(new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(16)));
                }
                // The ranges allow ±0.1 for float rounding over 60 additions.
                Assert.InRange(movable.getPosition().X, 290.3f, 290.5f);
                Assert.InRange(movable.getPosition().Y, 309.5f, 309.7f);

                // A level number past the list starts the first level.
                game.Level.changeLevelTo(game.Level.getNumberOfLevels(), new GameTime());
                Assert.Equal(0, game.Level.getActiveLevel());
            });
            try
            {
                Assert.True(game.RunScript());
                Assert.Equal(31, reloaded.getNumberOfLevels());
                LevelAssets loaded = reloaded.getLevelList()[30];
                loaded.reloadLevelData();
                // The position, time limit and border texture come from the defaults of
                // InitializeNewLevel and makeNewObject, since the test never sets them.
                Assert.Equal(new Vector2(350, 350), loaded.getStartingPosition());
                Assert.Equal(60000, loaded.getTimeLimit());
                Platform platform = Assert.Single(loaded.getPlatformList());
                Assert.Equal("graphics/platform3", platform.getGraphicsPath());
                Assert.Equal(new Vector2(200, 300), platform.getPosition());
                Border border = Assert.Single(loaded.getBorderList());
                Assert.Equal(new AssetNames().getFirstBorderName(), border.getGraphicsPath());
                Assert.Equal(new Vector2(20, 40), border.getPosition());
                Assert.Equal("graphics/hud", loaded.getHud().getGraphicsPath());
            }
            finally
            {
                // Restores the list before deleting the level file, so the list never names a
                // missing file after the test.
                File.WriteAllText(listFile, shippedList);
                File.Delete(Path.Combine(AppContext.BaseDirectory, newLevel));
            }
        }
    }
}
