/*
 * Plays random songs from the device's local media libraries as background music. Initialize
 * collects the local-device sources that have songs and sets a low volume with repeat off. Update,
 * called each frame, tracks how long the current song has played; once the song has run past its
 * length and playing is still allowed, another random song starts. Two flags drive this:
 * gameIsAllowedToPlayMusic is the permission, set by playRandomSong or
 * setGameIsAllowedToPlayMusic, and gameIsPlayingMusic means a song started here is believed to be
 * running. When picking or playing a song throws, the library lists are rebuilt.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Media;

namespace GalteNix
{
    class ALTANIA_XBOX_Music
    {
        Game myGame;
        List<MediaLibrary> sampleMediaLibrary;
        System.Random rand;

	    bool gameIsPlayingMusic = false;
        bool gameIsAllowedToPlayMusic = false;

        int actualAlbum = 0;
        int actualSong = 0;
        int actualLibrary = 0;

        /// <summary>
        /// Length of the active song and time counted since it started, both in milliseconds.
        /// Update compares the two to decide when a song has ended.
        /// </summary>
        double activeSongMiliseconds = 0;
        double playedSongMiliseconds = 0;

        /// <summary>
        /// Song and album counts per library, kept index-aligned with sampleMediaLibrary, so entry
        /// i describes library i.
        /// </summary>
        List<int> nrOfSongs;
        List<int> nrOfAlbums;

        int sumOfSongsAvailable = 0;

        bool libraryInitialized = false;
        #region initialize
        public void Initialize(Game g)
        {
            myGame = g;

            sampleMediaLibrary = new List<MediaLibrary>();
            nrOfSongs = new List<int>();
            nrOfAlbums = new List<int>();

            // If building the library throws, the game still starts with whatever lists were
            // filled. The play methods return early when no songs were counted.
            try
            {
                initSampleMediaLibrary();
            }
            catch
            {
                libraryInitialized = false;
            }
            rand = new System.Random();

            MediaPlayer.Volume = 0.2f;
            // With repeat off, the player stops after one song and Update starts the next one
            // itself.
            MediaPlayer.IsRepeating = false;            
        }
        #endregion
        #region initSampleMediaLibrary
        public void initSampleMediaLibrary()
        {
            #region Initialize Library if neccessary
            // Disposing and clearing first keeps the three lists aligned and avoids counting songs
            // twice when this runs again after a playback failure.
            if (sampleMediaLibrary.Count > 0) //if it is a reinit, clear Libraries and lists
            {
                foreach (MediaLibrary library in sampleMediaLibrary)
                    library.Dispose();
                sampleMediaLibrary.Clear();
                nrOfAlbums.Clear();
                nrOfSongs.Clear();
                sumOfSongsAvailable = 0;
            }
            #endregion
            #region extract the Music-Libraries
            // GetAvailableMediaSources is queried again on each use, and only LocalDevice sources
            // become libraries.
            for (int i = 0; i < MediaSource.GetAvailableMediaSources().Count; i++)
            {
                if (MediaSource.GetAvailableMediaSources()[i].MediaSourceType == MediaSourceType.LocalDevice)
                {
                    sampleMediaLibrary.Add(new MediaLibrary(MediaSource.GetAvailableMediaSources()[i]));
                    nrOfSongs.Add(sampleMediaLibrary[sampleMediaLibrary.Count - 1].Songs.Count);
                    nrOfAlbums.Add(sampleMediaLibrary[sampleMediaLibrary.Count - 1].Albums.Count);
                }
            }

            // Libraries without songs are dropped together with their counts, and i-- re-examines
            // the slot that the removal shifted down. For example, counts [0, 5, 0] leave one
            // library with count 5.
            for (int i = 0; i < sampleMediaLibrary.Count; i++)
            {
                if (sampleMediaLibrary[i].Songs.Count <= 0)
                {
                    sampleMediaLibrary[i].Dispose();
                    sampleMediaLibrary.RemoveAt(i);
                    nrOfAlbums.RemoveAt(i);
                    nrOfSongs.RemoveAt(i);
                    i--;
                }
            } 

            for (int i = 0; i < sampleMediaLibrary.Count; i++)
            {
                sumOfSongsAvailable += nrOfSongs[i];
            }
            #endregion
            // Placeholder length until Update reads the real one from the active song.
            activeSongMiliseconds = 3000;

            // With nothing to play, playback is stopped and gameIsPlayingMusic is cleared.
            if (sumOfSongsAvailable <= 0)
            {
                stopPlaying();
            }

            libraryInitialized = true;
        }
        #endregion
        #region getNrOfTitlesAvailable
        public int getNrOfTitlesAvailable()
        {
            return sumOfSongsAvailable;
        }
        #endregion
        #region choose Actual Library
        /// <summary>
        /// Picks the library index to play from; an out-of-range number falls back to 0. Empty
        /// libraries are removed during initialisation, so the count at the index is normally
        /// positive and the else branch uses the number as given. The switch runs only for an empty
        /// entry and chooses by library count; with more than three libraries it leaves
        /// actualLibrary unchanged.
        /// </summary>
        public void chooseActualLibrary(int randomNr)
        {
            if (randomNr >= sampleMediaLibrary.Count)
            { randomNr = 0; }

            if (nrOfSongs[randomNr] <= 0)
            {
                switch (sampleMediaLibrary.Count)
                {
                    case 0:
                        actualLibrary = 0;
                        return;
                    case 1:
                        if (randomNr == 0) { actualLibrary = 1; return; }
                        actualLibrary = 0;
                        return;
                    case 2:
                        if (randomNr == 0) { actualLibrary = 1; return; }
                        if (randomNr == 1) { actualLibrary = 2; return; }
                        actualLibrary = 0;
                        return;
                    case 3:
                        if (randomNr == 0) { actualLibrary = 1; return; }
                        if (randomNr == 1) { actualLibrary = 2; return; }
                        if (randomNr == 2) { actualLibrary = 3; return; }
                        actualLibrary = 0;
                        return;
                    default:
                        return;
                }
            }
            else
            {
                actualLibrary = randomNr;
            }
        }
        #endregion
        #region playNewRandomSongEvenIfAlreadyPlaying
        /// <summary>
        /// Starts a new random song even if one is running, but only if permission was already
        /// granted. Unlike playRandomSong, it does not grant permission itself.
        /// </summary>
        public void playNewRandomSongEvenIfAlreadyPlaying()
        {
            #region Exception Handling

            if (sampleMediaLibrary.Count <= 0)
            {
                activeSongMiliseconds = 0;
                return;
            }

            if (sumOfSongsAvailable <= 0)
            {
                activeSongMiliseconds = 0;
                return;
            }

            if (!MediaPlayer.GameHasControl)
            {
                return;
            }
            #endregion

            if (!gameIsAllowedToPlayMusic)
            {
                return;
            }

            // The flag is set before the attempt and stays true after a failure, so Update, not
            // this method, decides when to try again.
            gameIsPlayingMusic = true;
            try
            {
                chooseActualLibrary(rand.Next(sampleMediaLibrary.Count));

                // Album and song are drawn at random within the chosen library; rand.Next(0, n)
                // gives 0 to n - 1. With zero albums it gives 0, and looking up that album throws
                // and lands in the catch.
                actualAlbum = rand.Next(0, sampleMediaLibrary[actualLibrary].Albums.Count);
                actualSong = rand.Next(0, sampleMediaLibrary[actualLibrary].Albums[actualAlbum].Songs.Count);

                MediaPlayer.Play(sampleMediaLibrary[actualLibrary].Albums[actualAlbum].Songs[actualSong]);
            }
            catch
            {
                // Any failure, such as media that has gone away, rebuilds the library lists. If
                // that rebuild throws too, the error is swallowed.
                try
                {
                    initSampleMediaLibrary();
                }
                catch
                {
                    libraryInitialized = false;
                }
                return;
            }
            // Reached only after Play returns without error, so the played time restarts for the
            // new song.
            playedSongMiliseconds = 0;
        }
        #endregion
        #region playRandomSong
        /// <summary>
        /// Starts a random song unless one is already marked as playing. It also grants permission,
        /// so Update keeps following it with new songs.
        /// </summary>
        public void playRandomSong()
        {
            #region Exception Handling

            if (sampleMediaLibrary.Count <= 0)
            {
                activeSongMiliseconds = 0;
                return;
            }

            if (sumOfSongsAvailable <= 0)
            {
                activeSongMiliseconds = 0;
                return;
            }

            if (!MediaPlayer.GameHasControl)
            {
                return;
            }
            // This guard makes repeated calls, including the one from Update, do nothing while a
            // song is running.
            if (gameIsPlayingMusic)
            {
                return;
            }
            #endregion
            gameIsAllowedToPlayMusic = true;
            gameIsPlayingMusic = true;
            try
            {
                chooseActualLibrary(rand.Next(sampleMediaLibrary.Count));

                actualAlbum = rand.Next(0, sampleMediaLibrary[actualLibrary].Albums.Count);
                actualSong = rand.Next(0, sampleMediaLibrary[actualLibrary].Albums[actualAlbum].Songs.Count);

                MediaPlayer.Play(sampleMediaLibrary[actualLibrary].Albums[actualAlbum].Songs[actualSong]);
            }
            catch
            {
                try
                {
                    initSampleMediaLibrary();
                }
                catch
                {
                    libraryInitialized = false;
                }
                return;
            }
            playedSongMiliseconds = 0;
        }
        #endregion
        #region setGameIsAllowedToPlayMusic
        public void setGameIsAllowedToPlayMusic(bool b)
        {
            gameIsAllowedToPlayMusic = b;
        }
        #endregion
        #region stopPlaying
        /// <summary>
        /// Stops the player and clears the playing flag but keeps the permission. If permission is
        /// still on, Update starts a new song on its next call.
        /// </summary>
        public void stopPlaying()
        {
            MediaPlayer.Stop();
            gameIsPlayingMusic = false;
        }
        #endregion
        #region setVolumeUp
        /// <summary>
        /// Raises the volume by 0.05 per call, for example from the default 0.2 to 0.25.
        /// </summary>
        public void setVolumeUp()
        {
            MediaPlayer.Volume = MediaPlayer.Volume + 0.05f;
        }
        #endregion
        #region setVolumeDown
        public void setVolumeDown()
        {
            // From full volume the step goes to 0.96 rather than 0.95; any other level drops by
            // 0.05, for example from 0.2 to 0.15.
            if (MediaPlayer.Volume == 1)
            {
                MediaPlayer.Volume = 0.96f;
            }
            else
            {
                MediaPlayer.Volume = MediaPlayer.Volume - 0.05f;
            }
        }
        #endregion
        #region getVolume
        public float getVolume()
        {
            return MediaPlayer.Volume;
        }
        #endregion
        #region Update
        public void Update(GameTime gameTime)
        {
            // While the game controls the media player, the length is read from the active song
            // each frame and playback is tracked. When it does not, only the playing flag is
            // cleared, so a song can start once control comes back.
            if (MediaPlayer.GameHasControl)
            {
                if (MediaPlayer.Queue.ActiveSong != null)
                {
                    activeSongMiliseconds = MediaPlayer.Queue.ActiveSong.Duration.TotalMilliseconds;
                }

                if (gameIsPlayingMusic)
                {
                    playedSongMiliseconds = playedSongMiliseconds + gameTime.ElapsedGameTime.TotalMilliseconds;

                    // A song counts as finished 1500 ms after its reported length, so a 180000 ms
                    // song is marked done once 181500 ms have been counted. Clearing the flag lets
                    // the next Update start another song.
                    if ((playedSongMiliseconds - 1500) >= activeSongMiliseconds)
                    {
                        playedSongMiliseconds = 0;
                        gameIsPlayingMusic = false;
                    }
                    // If permission is withdrawn, the current song stops on the next frame.
                    if (gameIsAllowedToPlayMusic == false)
                    {
                        stopPlaying();
                    }
                }
                else
                {
                    if (gameIsAllowedToPlayMusic)
                    {
                        playRandomSong();
                    }
                }
            }
            else
            {
                gameIsPlayingMusic = false;
            }

        }
        #endregion
    }
}
