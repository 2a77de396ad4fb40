/*
 * Keeps the player's settings in a struct that XmlSerializer writes to and reads from a file in a
 * storage container. load and save only set request flags; Update performs them once the stored
 * IAsyncResult has completed and the device is connected. Because Initialize always leaves a load
 * pending, setDeviceAndResult must come before the first Update, since Update reads
 * result.IsCompleted. Medal states move from the medals object into the struct via saveMedals, and
 * back after a successful read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using System.IO;

// XML-Serialization
using System.Xml.Serialization;
using GalteNix;

namespace AstroTaxi
{
    public class Settings
    {
        /// <summary>
        /// XmlSerializer writes public fields, so every stored value is a public field here.
        /// </summary>
        [Serializable]
        public struct SettingsData
        {
            public List<bool> levelUnlockedList;
            public bool forceFeedBack;
            public bool playRandomMusic;
            public int musicVolume;
            public bool medal_1, medal_2, medal_3, medal_4, medal_5, medal_6, medal_7, medal_8; // Used instead of Boolean-Array to support Serialization
            public int absolutePlayTimeSeconds;
        }

        /// <summary>
        /// A struct field, so setters change it in place and a successful read replaces it as a
        /// whole.
        /// </summary>
        private SettingsData settings;

        private ALTANIA_XNA_TTF textWriter;
        private Game myGame;
        public ALTANIA_Medals medals;
        private static string containerName = "Astro Taxi 2 Settings";
        private static string filename = "AstroTaxi2Settings.sav";
        
        private PlayerIndex controllingPlayer;
        private bool saveRequested;
        private bool loadRequested;
        /// <summary>
        /// Supplied by setDeviceAndResult; Update checks it on every call with a request pending.
        /// </summary>
        private IAsyncResult result;        
        private bool loadRequestedCatched;
        private bool saveRequestedCatched;
        private bool savingDisabled;
        /// <summary>
        /// Set after a file is read, and cleared once Update has copied the medals back.
        /// </summary>
        private bool initialLoadingDone;
        private int nrOfLevels;
        private bool initialized;
        StorageDevice device;
        
        /// <summary>
        /// A second call returns at once, so the level count and defaults come from the first call.
        /// </summary>
        public void Initialize(Game g, int nrOfLevelsAvailable)
        {
            if (initialized)
            {
               return;
            }
            initialized = true;

            myGame = g;
            textWriter = new ALTANIA_XNA_TTF();
            textWriter.Initialize(myGame, "Font1");
            // forceFeedBack is set false here, but initallyFillSettings below overrides it with
            // true.
            settings.absolutePlayTimeSeconds = 0;
            settings.forceFeedBack = false;
            settings.medal_1 = false;
            settings.medal_2 = false;
            settings.medal_3 = false;
            settings.medal_4 = false;
            settings.medal_5 = false;
            settings.medal_6 = false;
            settings.medal_7 = false;
            settings.medal_8 = false;


            medals = new ALTANIA_Medals();
            medals.Initialize(myGame);

            nrOfLevels = nrOfLevelsAvailable;
            // The list must exist before initallyFillSettings appends to it.
            settings.levelUnlockedList = new List<bool>();

            // load clears the list and refills it, so with four levels the list ends as [true,
            // false, false, false] with a read pending.
            initallyFillSettings();
            load(filename);
        }




        public bool getSavingDisabledBool()
        {
            return savingDisabled;
        }
        public void setSavingDisabledBool(bool b)
        {
            savingDisabled = b;
        }

        public void setDeviceAndResult(StorageDevice d, IAsyncResult r)
        {
            device = d;
            result = r;
        }

        public void setControllingPlayer(PlayerIndex cp)
        {
            controllingPlayer = cp;
        }

        /// <summary>
        /// Medal indices 0 to 7 map to medal_1 to medal_8, and a write is then requested.
        /// </summary>
        public void saveMedals()
        {
            settings.medal_1 = medals.hasEarned(0);
            settings.medal_2 = medals.hasEarned(1);
            settings.medal_3 = medals.hasEarned(2);
            settings.medal_4 = medals.hasEarned(3);
            settings.medal_5 = medals.hasEarned(4);
            settings.medal_6 = medals.hasEarned(5);
            settings.medal_7 = medals.hasEarned(6);
            settings.medal_8 = medals.hasEarned(7);

            save(filename); // :SAVE:
        }

        public int getAbsolutePlayTime()
        {
            return settings.absolutePlayTimeSeconds;
        }
        /// <summary>
        /// No write is requested here; the total persists with the next save triggered elsewhere.
        /// </summary>
        public void increaseAbsolutePlayTime(int addTime)
        {
            settings.absolutePlayTimeSeconds += addTime;
        }

        /// <summary>
        /// nr must be below the list's count, or the List indexer throws; unlocking never extends
        /// the list.
        /// </summary>
        public void unlockLevel(int nr)
        {
            settings.levelUnlockedList[nr] = true;

            save(filename);         // :SAVE:
        }


        public int getNrOfLevels()
        {
            return nrOfLevels;
        }

        public void setForceFeedback(bool ff)
        {
            settings.forceFeedBack = ff;

            save(filename);          // :SAVE:
        }
        public bool getForceFeedback()
        {
            return settings.forceFeedBack;
        }


        /// <summary>
        /// The list grows by one entry per call, so nr may exceed the last index by one at most:
        /// with a count of 5, nr 5 adds a locked entry, while nr 7 throws.
        /// </summary>
        public bool isUnlocked(int nr)
        {
            if (nr >= settings.levelUnlockedList.Count)
            {
                // set unlock-state for new level to false (= initally locked)
                settings.levelUnlockedList.Add(false);

                save(filename);         // :SAVE:
            }

            return settings.levelUnlockedList[nr];
        }



        public bool getRandomMusicBool()
        {
            return settings.playRandomMusic;
        }
        public void setRandomMusicBool(bool mus)
        {
            settings.playRandomMusic = mus;          
            save(filename);  // :SAVE:
        }

        public int getMusicVolume()
        {
            return settings.musicVolume;
        }
        /// <summary>
        /// Like the play time, the volume is written only by a later save.
        /// </summary>
        public void setMusicVolume(int vol)
        {
            settings.musicVolume = vol;
        }


        /// <summary>
        /// Appends and never clears, so callers empty the list first; with nrOfLevels of 0 or 1 the
        /// list is just [true].
        /// </summary>
        public void initallyFillSettings()
        {
            settings.forceFeedBack = true;                  // default for force FeedBack is On
            settings.levelUnlockedList.Add(true);           // level zero is already unlocked at the start
            for (int a = 1; a < nrOfLevels; a++)
                settings.levelUnlockedList.Add(false);          // next levels are being locked again

            settings.playRandomMusic = true;                // default is that music plays ingame
            settings.musicVolume = 20;             // default is 20%
        }

        public void load() // wenn Parameter nicht angegeben wird, mein Wert als Default-Wert Richtung filename
        {
            load(filename);
        }
        /// <summary>
        /// Only records a request. The file is read later in Update, once the storage result has
        /// completed and the device is connected. A save still pending is dropped, so the defaults
        /// put in place here are not written over the file before it is read.
        /// </summary>
        public void load(string filename)
        {
            // The list is emptied so the refill below gives exactly nrOfLevels entries.
            settings.levelUnlockedList.Clear();
            saveRequested = false;

            // A second call while a read is pending only repeats the reset.
            if (!loadRequested)
            {
                try
                {
                    loadRequested = true;
                }
                catch
                {
                    loadRequested = false;
                    loadRequestedCatched = true;
                }
            }


            if (settings.levelUnlockedList.Count > 0)
            {
                settings.levelUnlockedList[0] = true;  // level zero is already unlocked at the start

                return;
            }

            // wenn Load-Request durchgefallen ist, werden die default-Werte geladen
            initallyFillSettings();
        }
        /// <summary>
        /// Requests coalesce: several calls before Update yield one write of the state at write
        /// time. While savingDisabled is true, the request is dropped, not deferred.
        /// </summary>
        void save(string filename)
        {
            if (savingDisabled)
                return;

            try
            {
                if (!saveRequested)
                {
                    saveRequested = true;
                    saveRequestedCatched = false;
                }
                else
                        saveRequestedCatched = true;
           }
            catch
            {
                saveRequestedCatched = true;
            }

        }

        /// <summary>
        /// Writes the current settings, then reads them straight back.
        /// </summary>
        void GetDevice(IAsyncResult result)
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
                return;

            // Open a storage container.
            using StorageContainer container = device.OpenContainer(containerName);

            // Get the path of the save game.
            string filename = Path.Combine(container.Path, "AstroTaxi2Settings.sav");

            // Check to see whether the save exists.
            if (!File.Exists(filename)) // :LOAD:
            {
                // defaultWerte laden
                settings.levelUnlockedList.Clear();
                // With no file, defaults are used and initialLoadingDone stays false, so the
                // medals object keeps its own state.
                initallyFillSettings();

                // Dispose the container, to commit changes.
                container.Dispose();

                return;                                     
            }

            // Open the file.
            using FileStream stream = File.Open(filename, FileMode.Open, FileAccess.Read);
            XmlSerializer serializer = new XmlSerializer(typeof(SettingsData));

            // The list's length now comes from the file and may differ from nrOfLevels; isUnlocked
            // grows it when needed.
            settings = (SettingsData)serializer.Deserialize(stream);

            stream.Close();

            // Dispose the container, to commit changes.
            container.Dispose();

            initialLoadingDone = true;      // loading is done and now trying to get the medals-stuff from the game object
        }

        /// <summary>
        /// Order per call: tick medals, push freshly read medals once, retry a caught load, then
        /// run a pending write before a pending read.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            // While disabled, medals are not updated and pending reads wait too.
            if (savingDisabled)
                return;


            if (initialized)
            {
                medals.Update(gameTime);
            }

            // Runs once per successful read, then the flag is cleared.
            if (initialLoadingDone)
            {
                medals.loadMedal(0, settings.medal_1);
                medals.loadMedal(1, settings.medal_2);
                medals.loadMedal(2, settings.medal_3);
                medals.loadMedal(3, settings.medal_4);
                medals.loadMedal(4, settings.medal_5);
                medals.loadMedal(5, settings.medal_6);
                medals.loadMedal(6, settings.medal_7);
                medals.loadMedal(7, settings.medal_8);
                medals.setAbsolutePlayTime(settings.absolutePlayTimeSeconds);

                initialLoadingDone = false;
            }



            // if a file-load has been catched, it is executed now and not at the moment of occurance
            if (loadRequestedCatched)
            {
                loadRequestedCatched = false;
                load(filename);
            }




            // A request waits until the result completes and a device is connected; if the write
            // throws, the flag stays set and it retries next Update.
            if (saveRequested)
            {
                if (result.IsCompleted)
                {
                    if (device != null && device.IsConnected)
                    {
                        try
                        {
                            DoSaveGame(device);
                            saveRequested = false;
                        }
                        catch
                        {
                            saveRequested = true;
                        }
                    }
                }
            }

            if (loadRequested)
            {
                if (result.IsCompleted)
                {
                    if (device != null && device.IsConnected)
                    {
                        try
                        {
                            DoLoadGame(device);
                            loadRequested = false;
                        }
                        catch
                        {
                            loadRequested = true;
                        }
                    }
                }
            }
        }

        void DoSaveGame(StorageDevice device)
        {
            if (!device.IsConnected)
                return;

            // Open a storage container.
            using StorageContainer container = device.OpenContainer(containerName);

            // Get the path of the save game.
            string filename = Path.Combine(container.Path, "AstroTaxi2Settings.sav");

            // Open the file, creating it if necessary.
            using FileStream stream = File.Open(filename, FileMode.Create);
            XmlSerializer serializer = new XmlSerializer(typeof(SettingsData));

            // FileMode.Create above replaces an existing file, so each write holds only the
            // current struct.
            serializer.Serialize(stream, settings);
            stream.Close();

            // Dispose the container, to commit changes.
            container.Dispose();
        }
        /// <summary>
        /// Medals exist only after Initialize, hence the guard.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch)
        {
            if (initialized)
            {
                 medals.Draw(spriteBatch);
            }

        }
    }
}
