/*
 * Keeps a high-score table that is cut back to ten entries whenever a score is added, and draws it
 * with the last run's row highlighted. Scores enter through testAndMaybeAddNewHighscore, which
 * sorts, trims and raises a save request, while loadHighscores likewise only raises a load
 * request. Update carries out pending requests once the storage result given to setDeviceAndResult
 * has completed and the device is connected, writing or reading the table as XML in a storage
 * container. A request that throws keeps its flag set, so it is tried again on the next Update.
 * Until a load finishes, the table holds ten built-in default rows.
 */
using GalteNix;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace AstroTaxi
{
    public class Highscore
    {
        /// <summary>
        /// One table row, with public fields so XmlSerializer writes and reads them. Being a
        /// struct, a copy is stored each time it is added to a list, which is why the shared
        /// scratch field hd can be reused.
        /// </summary>
        [Serializable()]
        public struct HighscoreData
        {
            public String name;
            public float score;
            public int nrOfLevels;
            public int startingLevel;

            public void setScore(float nr)
            {
                score = nr;
            }
        }

        /// <summary>
        /// Wrapper serialized as the XML root, so the whole list is written and read as one object.
        /// </summary>
        [Serializable()]
        public struct HighscoreList
        {
            public List<HighscoreData> list;
        }

        ALTANIA_XNA_TTF textWriter;
        Game myGame;
        bool showANewHighscore;
        /// <summary>
        /// Last submitted run, recorded even in trial mode or when it does not place, so Draw can
        /// show and highlight it.
        /// </summary>
        HighscoreData lastRunScore;

        PlayerIndex controllingPlayer;

        static string containerName = "Astro Taxi 2 Highscores";

        static string highscoreFilename = "AstroTaxi2Highscores.sav";

        /// <summary>
        /// Save and load are only flagged here; Update does the actual storage work.
        /// </summary>
        bool HighscoreSaveRequested = false;
        bool HighscoreLoadRequested = false;
        /// <summary>
        /// Update reads IsCompleted from this, so setDeviceAndResult must have supplied it before
        /// Update handles a pending request.
        /// </summary>
        IAsyncResult result;

        bool showLatestResult;

        List<HighscoreData> highscoreList;
        HighscoreList hsListStruct;

        /// <summary>
        /// Scratch row reused to build new entries and as the swap slot in bubbleSortHighscores, so
        /// its contents change on every sort.
        /// </summary>
        HighscoreData hd;

        /// <summary>
        /// Set when a request could not be flagged; Update issues the request again on its next
        /// call.
        /// </summary>
        bool HighscoreLoadRequestedCatched;
        bool HighScoreSaveRequestedCatched;

        private Vector2 backgroundTexturePosition = Vector2.Zero;
        Texture2D backgroundTexture;

        bool initialized;
        bool savingDisabled;

        Texture2D trialBackground;
        Vector2 trialBackgroundPos;

        /// <summary>
        /// Default names for the built-in rows; initallyFillHighscoreList reads indexes 0 to 9, so
        /// this array needs at least ten items.
        /// </summary>
        string[] highscoreNames = { "Astro Taxi", "Strategy Soccer", "Are you fast enough ?", "Asphalt Jungle", "Astro Taxi", "XMAS Taxi", "Avatar Calendar", "Strategy Soccer", "Asphalt Jungle", "Astro Taxi" };

        StorageDevice device;


        public void Initialize(Game g)
        {
            // Repeat calls return at once, keeping the loaded textures and the current table.
            if (initialized)
            {
                return;
            }
            initialized = true;
            myGame = g;

            backgroundTexture = myGame.Content.Load<Texture2D>("graphics/background_space");
            trialBackground = myGame.Content.Load<Texture2D>("graphics/highscoreTrialBackground");
            trialBackgroundPos = new Vector2(120, 215);
            hd = new HighscoreData();
            hd.name = "NIXLOS";

            textWriter = new ALTANIA_XNA_TTF();
            textWriter.Initialize(myGame, "Font1");
            lastRunScore = new HighscoreData();
            highscoreList = new List<HighscoreData>();
            hsListStruct = new HighscoreList();
            hsListStruct.list = new List<HighscoreData>();
            // Pre-sized to 32 empty rows; a load or a save replaces this list.
            for (int i = 0; i < 32; i++)
            {
                hsListStruct.list.Add(new HighscoreData());
            }

            // The defaults stay visible until the deferred load in Update replaces them.
            initallyFillHighscoreList();
            loadHighscores(highscoreFilename);
        }

        public bool getSavingDisabledBool()
        {
            return savingDisabled;
        }

        public void setSavingDisabledBool(bool b)
        {
            savingDisabled = b;
        }

        public void setControllingPlayer(PlayerIndex cp)
        {
            controllingPlayer = cp;
        }


        public bool testHighscore(float score)
        {
            // An empty table gets the defaults back and the score is reported as not qualifying.
            if (highscoreList.Count == 0)
            {
                initallyFillHighscoreList();
                return false;
            }

            // Passed through floatBegrenzen as testAndMaybeAddNewHighscore does, so both methods
            // compare the same value.
            float score2 = textWriter.floatBegrenzen(score);

            // The last row is the lowest because the table is kept sorted descending; a score
            // equal to it does not qualify.
            if (score2 > highscoreList[highscoreList.Count - 1].score)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public void setDeviceAndResult(StorageDevice d, IAsyncResult r)
        {
            device = d;
            result = r;
        }

        public bool testAndMaybeAddNewHighscore(string name, float score, int nrOfLevels, int startingLevel)
        {

            score = textWriter.floatBegrenzen(score);

            // Names are cut to 16 characters, e.g. a 20-character name keeps only its first 16.
            if (name.Length > 16)
            {
                name = name.Remove(16, (name.Length - 16));
            }

            lastRunScore.name = name;
            lastRunScore.score = score;
            lastRunScore.nrOfLevels = nrOfLevels;
            lastRunScore.startingLevel = startingLevel;

            // Trial mode records the result for display but never enters or saves it.
            if (Guide.IsTrialMode)
            {
                return false;
            }

            // With an empty table the score is added directly, without sorting or saving.
            if (highscoreList.Count == 0)
            {
                hd.name = name;
                hd.score = score;
                hd.nrOfLevels = nrOfLevels;
                hd.startingLevel = startingLevel;
                highscoreList.Add(hd);
                return true;
            }
            else

                if (highscoreList[highscoreList.Count - 1].score < score)
                {
                    hd.name = name;
                    hd.score = score;
                    hd.nrOfLevels = nrOfLevels;
                    hd.startingLevel = startingLevel;
                    highscoreList.Add(hd);
                    bubbleSortHighscores();
                    if (highscoreList.Count > 10)
                    {
                        highscoreList.RemoveAt(highscoreList.Count - 1);
                    }

                    // Only flags a save; the file is written later by Update.
                    saveHighscores(highscoreFilename);
                    // Lets Draw find and highlight the new row in pink.
                    showANewHighscore = true;
                    return true;
                }
                else
                {
                    return false;
                }


        }



        /// <summary>
        /// Sorts descending with repeated passes of neighbour swaps until a pass makes no swap; the
        /// strict comparison leaves rows with equal scores in their existing order.
        /// </summary>
        public void bubbleSortHighscores()
        {
            bool sorted;
            do
            {
                sorted = true;
                for (int i = 0; i < highscoreList.Count - 1; i++)
                {
                    if (highscoreList[i].score < highscoreList[i + 1].score)
                    {

                        hd = highscoreList[i];
                        highscoreList[i] = highscoreList[i + 1];
                        highscoreList[i + 1] = hd;
                        sorted = false;
                    }
                }

            } while (!sorted);
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
            spriteBatch.Draw(backgroundTexture, backgroundTexturePosition, Color.White);
            spriteBatch.End();

            int colorShiftOfLatestResult = -1;

            if (showANewHighscore)
            {
                // Finds the first row equal to the last run on all four fields; if duplicate rows
                // exist only the first is highlighted.
                for (int i = 0; i < highscoreList.Count; i++)
                {
                    if ((lastRunScore.name == highscoreList[i].name) && (lastRunScore.score == highscoreList[i].score) && (lastRunScore.nrOfLevels == highscoreList[i].nrOfLevels) && (lastRunScore.startingLevel == highscoreList[i].startingLevel))
                    {
                        colorShiftOfLatestResult = i;
                        break;
                    }
                }


            }

            textWriter.setColor(Color.LightBlue);
            textWriter.WriteText(180, 85, 1.2f, " NAME: ", spriteBatch);
            textWriter.WriteText(55 + 305, 85, 1.2f, " SCORE ", spriteBatch);
            textWriter.WriteText(505, 85, 1.2f, " NR. OF LEVELS ", spriteBatch);
            textWriter.WriteText(675, 85, 1.2f, " START LEVEL ", spriteBatch);
            textWriter.WriteText(410, 110, 1.2f, "-------------------------------------------------------------------------------------------------", spriteBatch);


            for (int i = 0; i < highscoreList.Count; i++)
            {
                textWriter.setColor(Color.LightBlue);
                // Scores are shown scaled by 0.001, e.g. 123456 is drawn as "123.46 $".
                String  scoreText = String.Format("{0:0.00 $}", highscoreList[i].score * 0.001f);
                // Rank starts at 1, e.g. row index 2 reads "3. ".
                String firstLevelText = String.Format("{00}. ", i + 1);
                // Name left-aligned in a 15-character field.
                String nameText = String.Format("{0,-15}", highscoreList[i].name);

                if (i == colorShiftOfLatestResult)
                {
                    textWriter.setColor(Color.LightPink);
                }
                // Each row sits 35 pixels below the previous one, starting at y 135.
                textWriter.WriteText(80, 35 * i + 135, 1.2f, firstLevelText, spriteBatch);
                textWriter.plainDraw(95, 35 * i + 120, 1.2f, nameText, spriteBatch);
                textWriter.WriteText(55 + 295 + 10, 35 * i + 135, 1.2f, scoreText, spriteBatch);
                textWriter.WriteText(520, 35 * i + 135, 1.2f, highscoreList[i].nrOfLevels, spriteBatch);
                textWriter.WriteText(690, 35 * i + 135, 1.2f, highscoreList[i].startingLevel, spriteBatch);





            }

            // Footer with the last run's result, switched on through setShowLatestResult.
            if (showLatestResult)
            {
                textWriter.setColor(Color.LightPink);
                String scoreText = String.Format("{0:0.00 $}", lastRunScore.score * 0.001f);
                textWriter.WriteText(410, 500, 1.2f, "-------------------------------------------------------------------------------------------------", spriteBatch);
                textWriter.WriteText(200, 520, 1.2f, "Your Result: ", spriteBatch);
                textWriter.WriteText(55 + 205 + 100, 520, 1.2f, scoreText, spriteBatch);

                // In trial mode a notice panel is drawn over the table, matching
                // testAndMaybeAddNewHighscore never storing trial scores.
                if (Guide.IsTrialMode)
                {

                    spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
                    spriteBatch.Draw(trialBackground, trialBackgroundPos, Color.White);
                    spriteBatch.End();
                    textWriter.setColor(Color.Black);
                    textWriter.WriteText(400, 255, 1.5f, "Highscores will be saved in Full Version only",spriteBatch);  
                }

            }
        }

        public void setShowLatestResult(bool input)
        {
            showLatestResult = input;
        }

        /// <summary>
        /// Appends ten rows without clearing first; each shown caller runs it on an empty list.
        /// Indexes 0-4 get 0, 100000, 200000, 300000, 400000 and indexes 5-9 get 50000 to 90000, so
        /// after sorting the table runs 400000, 300000, 200000, 100000, 90000 and so on down to 0.
        /// </summary>
        private void initallyFillHighscoreList()
        {
            for (int i = 0; i < 10; i++)
            {
                hd.name = highscoreNames[i];
                hd.nrOfLevels = 0;
                if (i < 5)
                {
                    hd.score = i * 100000;
                }
                else
                {
                    hd.score = i * 10000;
                }

                hd.startingLevel = 0;
                highscoreList.Add(hd);
            }
            bubbleSortHighscores();
        }

        public void loadHighscores()
        {
            loadHighscores(highscoreFilename);
        }

        public void loadHighscores(string filename)
        {
            // Only flags the load; a load already pending is left as it is.
            if (!HighscoreLoadRequested)
            {
                try
                {
                    HighscoreLoadRequested = true;
                }
                catch
                {
                    HighscoreLoadRequested = false;
                    HighscoreLoadRequestedCatched = true;
                }
            }
        }

        private void saveHighscores(string filename)
        {
            // With saving disabled the request is dropped, not queued.
            if (savingDisabled)
            {
                return;
            }
            try
            {
                if(!HighscoreSaveRequested)
                {
                    
                        HighscoreSaveRequested = true;
                        HighScoreSaveRequestedCatched = false;
                }
                else{
                    // A save is already pending, so this one is remembered; Update calls back here
                    // each frame until the pending save clears and the new one can be flagged.
                    HighScoreSaveRequestedCatched = true;}
              
            }
            catch
            {
                HighScoreSaveRequestedCatched = true;
            }
        }

        
        /// <summary>
        /// Writes the current table and then reads it back from the same device.
        /// </summary>
        private void GetDevice(IAsyncResult result)
        {
           if (device != null && device.IsConnected)
           {
        
               DoSaveGame(device);
               DoLoadGame(device);
           } 

        }

        private void DoLoadGame(StorageDevice device)
        {
            if (!device.IsConnected)
            {
                return;
            }
            // The table is emptied before the container is opened, so a missing file leads to
            // fresh defaults rather than an appended copy.
            highscoreList.Clear();

            using StorageContainer container = device.OpenContainer(containerName);
            string file = Path.Combine(container.Path, highscoreFilename);

            if (!File.Exists(file))
            {
                initallyFillHighscoreList();
                container.Dispose();
                return;
            }

            using FileStream stream = File.Open(file, FileMode.Open, FileAccess.Read);

            XmlSerializer serializer = new XmlSerializer(typeof(HighscoreList));

            using XmlReader reader = XmlReader.Create(stream);
            // The deserialized list becomes the live table, shared by reference with hsListStruct.
            hsListStruct = (HighscoreList)serializer.Deserialize(reader);
            highscoreList = (hsListStruct.list);


            reader.Close();
            stream.Close();
             container.Dispose();
        }

        public void Update()
        {
            // While saving is disabled, pending loads wait as well.
            if (savingDisabled)
            {
                return;
            }

            if (HighscoreLoadRequestedCatched)
            {
                HighscoreLoadRequestedCatched = false;
                loadHighscores(highscoreFilename);
            }

            if (HighScoreSaveRequestedCatched)
            {
                saveHighscores(highscoreFilename);
            }

                      

            // Save is handled before load, so if both are pending in one call the file is written
            // and then read back. If it throws, the flag stays set and the next Update tries
            // again.
            if (HighscoreSaveRequested)
            {
                if (result.IsCompleted && device != null && device.IsConnected)
                {
                    try
                    {
                        DoSaveGame(device);                      
                        HighscoreSaveRequested = false;
                    }
                    catch
                    {
                        HighscoreSaveRequested = true;

                    }
                    
                }
            }

            if (HighscoreLoadRequested)
            {
                if (result.IsCompleted && device != null && device.IsConnected)
                {
                    try
                    {
                        DoLoadGame(device);
                        HighscoreLoadRequested = false;
                    }
                    catch
                    {
                        HighscoreLoadRequested = true;
                    }
                    
                }
            }

        }

        private void DoSaveGame(StorageDevice device)
        {
            if (!device.IsConnected)
            {
                return;
            }
            using StorageContainer container = device.OpenContainer(containerName);
            string file = Path.Combine(container.Path, highscoreFilename);

            using FileStream stream = File.Open(file, FileMode.Create);

            // The struct now refers to the live table, so the XML holds its current rows.
            hsListStruct.list = highscoreList;
            XmlSerializer serializer = new XmlSerializer(typeof(HighscoreList));

            serializer.Serialize(stream, hsListStruct);

            stream.Close();
            container.Dispose();
        }
    }
}
