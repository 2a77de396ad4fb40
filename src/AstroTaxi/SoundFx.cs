/*
 * Loads a fixed set of sound effects and music titles, each with one reusable playback instance,
 * and plays or stops them by content name. Initialize must run first, since it fills three
 * parallel lists whose shared index links a name to its loaded effect and its instance. Every
 * play, stop and music check goes through that name lookup. playRandomMusic is meant to be called
 * each frame: it starts a fixed first title, then after a title ends it waits briefly and picks a
 * different random one, while volume changes and loss of media control stop the music.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;
using GalteNix;

namespace AstroTaxi
{
    public class SoundFx
    {
        private Game myGame;
        private ALTANIA_XNA_TTF textWriter;

        /// <summary>
        /// The three lists stay in step, because addSoundEffect appends to all of them together, so
        /// index i in each refers to the same sound.
        /// </summary>
        private struct SoundEffectStruct
        {
            public List<String> name;
            public List<SoundEffect> effectList;
            public List<SoundEffectInstance> effectInstList;
        }

        SoundEffectStruct effectStruct;

        String activeThankYouSound = "Audio/thankyou1";

        /// <summary>
        /// These are indices into the loaded list, not file numbers: in the order Initialize adds
        /// sounds, thankyou1 lands at index 8 and thankyou7 at index 14.
        /// </summary>
        int thankYouFirst = 8;
        int thankYouLast = 14;

        String badgeEarned = "Audio/badgeEarned";


        String[] music ={"Audio/Music/rock_08_APF_speedalizer_L1", "Audio/Music/rock_BLASTWAVEFX_00434", "Audio/Music/funsports_02_nibblepits_L1", "Audio/Music/funsports_02_nibblepits_L2", "Audio/Music/funsports_07_wylde"};
        
        System.Random random;

        bool disableMusic;

        bool firstStartMusic = true;
        /// <summary>
        /// Index into music, so the fourth title in the array plays first, and activeMusicNr starts
        /// on it too.
        /// </summary>
        int firstMusicNr = 3;

        double startNewMusicTimer;
        /// <summary>
        /// Counted down by ElapsedGameTime.Milliseconds, so this is a pause of about 300 ms between
        /// two titles.
        /// </summary>
        double timeBetweenTwoMusicTitles = 300;
        bool waitingForMusic = true;

        int activeMusicNr = 3;


        /// <summary>
        /// Starts at 0, so the first playRandomMusic call with a nonzero volume only records that
        /// volume and returns; music starts on the next call.
        /// </summary>
        float oldMusicVolume;
        
        //****** constructer

        public void Initialize(Game g)
        {
            myGame = g;
            

            textWriter = new ALTANIA_XNA_TTF();
            textWriter.Initialize(myGame, "Font1");

            effectStruct = new SoundEffectStruct();
            effectStruct.name = new List<String>();
            effectStruct.effectList = new List<SoundEffect>();
            effectStruct.effectInstList = new List<SoundEffectInstance>();

            addSoundEffect("Audio/flying");
            addSoundEffect("Audio/landing");
            addSoundEffect("Audio/landing2");
            addSoundEffect("Audio/crash2");
            addSoundEffect("Audio/explosion1");
            addSoundEffect("Audio/passengerIn");

            addSoundEffect("Audio/startLevel");

            addSoundEffect("Audio/openingSound");


            addSoundEffect("Audio/thankyou1");
            addSoundEffect("Audio/thankyou2");
            addSoundEffect("Audio/thankyou3");
            addSoundEffect("Audio/thankyou4");
            addSoundEffect("Audio/thankyou5");
            addSoundEffect("Audio/thankyou6");
            addSoundEffect("Audio/thankyou7");

            addSoundEffect(badgeEarned);

            for (int i = 0; i < music.Length; i++)
            {
                addSoundEffect(music[i]);
            }

            random = new System.Random();
        }

        public void addSoundEffect(String name)
        {
            effectStruct.name.Add(name);
            effectStruct.effectList.Add(myGame.Content.Load<SoundEffect>(name));
            // One instance is created per sound right after loading, and playing the same name
            // again reuses it, so a sound never overlaps itself.
            effectStruct.effectInstList.Add(effectStruct.effectList[effectStruct.effectList.Count - 1].CreateInstance());
        }

        //return -1 = not found
        public int searchSoundEffect(String name)
        {
            // Linear scan by exact string match; if a name were added twice, the first match would
            // win.
            for (int i = 0; i < effectStruct.name.Count; i++)
            {
                if (effectStruct.name[i].Equals(name))
                    return i;
            }

            return -1;
        }

        /// <summary>
        /// Turning music off stops every title at once, and playRandomMusic then does nothing while
        /// the flag is set.
        /// </summary>
        public void setDisableMusic(bool b)
        {
            disableMusic = b;
            if (disableMusic)
            {
                for (int i = 0; i < music.Length; i++)
                {
                    stopSound(music[i]);
                }
            }
        }


        public void playRandomMusic(GameTime gameTime, float volume)
        {
            
            // While the player's own music holds the media player, the game's titles are stopped
            // on every call.
            if (MediaPlayer.GameHasControl == false)
            {
                stopMusic();
                return;
            }



            if (!disableMusic)
            {
                // A new volume is not applied to the running title. The music is stopped instead,
                // and on the following calls the not-playing branch waits out the pause and starts
                // another title at the new volume.
                if (oldMusicVolume != volume)
                {
                    oldMusicVolume = volume;
                    stopMusic();
                    return;
                }

                if (firstStartMusic)
                {
                    firstStartMusic = false;
                    playSound(music[firstMusicNr], volume);
                    activeMusicNr = firstMusicNr;
                    waitingForMusic = false;
                }



                // waitingForMusic separates the first frame after a title ends, which arms the
                // timer, from later frames, which count it down.
                if (!isMusicPlaying())
                {
                    if (!waitingForMusic)
                    {
                        startNewMusicTimer = timeBetweenTwoMusicTitles;
                        waitingForMusic = true;
                    }

                    if (startNewMusicTimer > 0)
                    {
                        startNewMusicTimer -= gameTime.ElapsedGameTime.Milliseconds;
                        return;
                    }

                    // Next excludes its upper bound, so this covers all five titles; the loop
                    // redraws until the pick differs from the last title, which needs at least two
                    // titles to finish.
                    int newMusic = random.Next(0, music.Length);
                    while (newMusic == activeMusicNr)
                    {
                        newMusic = random.Next(0, music.Length);
                    }

                    playSound(music[newMusic], volume);
                    activeMusicNr = newMusic;
                    waitingForMusic = false;

                }
            }

           
        }

        public void stopMusic()
        {
            for (int i = 0; i < music.Length; i++)
            {
                stopSound(music[i]);
            }

        }

        public bool isMusicPlaying()
        {
            int searchResult = 0;
            for (int i = 0; i < music.Length; i++)
            {
                searchResult = searchSoundEffect(music[i]);

                // A single title whose instance is in the Playing state is enough to count as
                // music playing.
                if ((searchResult >= 0) && (effectStruct.effectInstList[searchResult].State == SoundState.Playing))
                    return true;
            }

            return false;
        }




        public void playRandomThankYouSound(float volume)
        {
             // The upper bound is exclusive, hence the +1: the range is indices 8 through 14, the
             // seven thank-you sounds.
             int rnd =  random.Next(thankYouFirst, thankYouLast+1);
           // Remembered so that stopRandomThankYouSound stops the sound that was actually chosen.
           activeThankYouSound = effectStruct.name[rnd];
           playSound(effectStruct.name[rnd], volume);
            
        }

        public void stopRandomThankYouSound()
        {
            stopSound(activeThankYouSound);
        }

        public void playSound(String name)
        {
            playSound(name, 1);
        }

        public void playSound(String name, float volume)
        {
            int i = searchSoundEffect(name);

            

            
            // An instance that is already playing is left alone, neither restarted nor given the
            // new volume, so calling this every frame keeps one steady playback.
            if (effectStruct.effectInstList[i].State != SoundState.Playing)
            {
                effectStruct.effectInstList[i].Volume = volume;
                effectStruct.effectInstList[i].Play();
            }
            

        }

        public void stopSound(String name)
        {
            int i = searchSoundEffect(name);

            if (effectStruct.effectInstList[i].State == SoundState.Playing)
            {
                effectStruct.effectInstList[i].Stop();
            }
            
        }

        public void Update()
        {

        }

        public void Draw(SpriteBatch spriteBatch)
        {

        }





    }
}
