/*
 * Keeps the game's audio in static state: LoadSounds loads each sound effect and two background
 * tracks once, with null checks that make repeat calls harmless. Sound effect volume goes through
 * the global SoundEffect.MasterVolume, and music volume through the single BgmPlayer.
 * PlayMenuMusic and PlayGameMusic swap between the tracks, and their flags stop a repeated call
 * from restarting the track that is already playing. Every Play method needs LoadSounds to have
 * run first, or it calls Play on a null field.
 */
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Sce.PlayStation.Core.Audio;

namespace Helper
{
    public static class SoundPlayer
    {
        

        /// <summary>
        /// The music volume is stored here so that each new player created on a track switch starts
        /// at the current setting.
        /// </summary>
        private static float MusicVolume = 0.5f;
        private static float SFXVolume = 0.5f;

        public static void LoadSounds(ContentManager content)
        {
            if (zapSound == null)
                zapSound = content.Load<SoundEffect>("audio/ZapSoundEffect");

            if (errorSound == null)
                errorSound = content.Load<SoundEffect>("audio/ErrorSoundEffect");

            if (powerUpSound == null)
                powerUpSound = content.Load<SoundEffect>("audio/PowerUpSoundEffect");

            if (successSound == null)
                successSound = content.Load<SoundEffect>("audio/SuccessSoundEffect");

            if (swapSound == null)
                swapSound = content.Load<SoundEffect>("audio/SwapSoundEffect");

            if (tickSound == null)
                tickSound = content.Load<SoundEffect>("audio/TickSoundEffect");

            if (dangerSound == null)
                dangerSound = content.Load<SoundEffect>("audio/DangerSoundEffect");

            if (countSound == null)
                countSound = content.Load<SoundEffect>("audio/CountSoundEffect");

            if (goSound == null)
                goSound = content.Load<SoundEffect>("audio/GoSoundEffect");

            if (menuSound == null)
                menuSound = content.Load<SoundEffect>("audio/MenuClickSoundEffect");

            if(gameBGM == null)
            {
                // The tracks are opened by absolute application path through the platform Bgm
                // type, not through the ContentManager.
                gameBGM = new Bgm("/Application/Content/audio/Itty_Bitty_8_Bit.mp3");
            }

            if (menuBGM == null)
            {
                menuBGM = new Bgm("/Application/Content/audio/Presenterator.mp3");
            }


            // Applies the stored effect volume, so a value set before loading still takes effect.
            SoundEffect.MasterVolume = SFXVolume;
        }

        /// <summary>
        /// bgmPlayer only exists after PlayMenuMusic or PlayGameMusic has run, so this call and
        /// GetMusicVolume must come after one of them.
        /// </summary>
        public static void SetMusicVolume(float vol)
        {
            MusicVolume = vol;
            bgmPlayer.Volume = MusicVolume;
        }

        public static float GetMusicVolume()
        {
            return bgmPlayer.Volume;
        }

        public static void SetSFXVolume(float vol)
        {
            SFXVolume = vol;
            SoundEffect.MasterVolume = SFXVolume;
        }

        public static float GetSFXVolume()
        {
            // Reads the global master volume, which also reflects changes made outside this class.
            return SoundEffect.MasterVolume;
        }

        private static Bgm gameBGM;
        private static Bgm menuBGM;

        /// <summary>
        /// These record which track is current; either Play method sets its own flag and clears the
        /// other.
        /// </summary>
        private static bool  gameMusic = false;
        private static bool  menuMusic = false;

        private static BgmPlayer bgmPlayer;

        public static void PlayMenuMusic()
        {
            if (menuMusic == false)
            {
                // The current player is stopped and released only when it is playing or paused,
                // before a player is made for the menu track.
                if (bgmPlayer != null && (bgmPlayer.Status == BgmStatus.Playing || bgmPlayer.Status == BgmStatus.Paused))
                {
                    bgmPlayer.Stop();
                    bgmPlayer.Dispose();
                    bgmPlayer = null;
                }


                // A new looping player is created on each switch and given the stored volume
                // before it plays.
                bgmPlayer = menuBGM.CreatePlayer();
                bgmPlayer.Loop = true;
                bgmPlayer.Volume = MusicVolume;
                bgmPlayer.Play();

                menuMusic = true;
                gameMusic = false;

            }
        }

        public static void PlayGameMusic()
        {
            if (gameMusic == false)
            {
                
                // The same swap as in PlayMenuMusic, here for the game track.
                if (bgmPlayer != null && (bgmPlayer.Status == BgmStatus.Playing || bgmPlayer.Status == BgmStatus.Paused))
                {
                    bgmPlayer.Stop();
                    bgmPlayer.Dispose();
                    bgmPlayer = null;
                }

                bgmPlayer = gameBGM.CreatePlayer();
                bgmPlayer.Loop = true;
                bgmPlayer.Volume = MusicVolume;
                bgmPlayer.Play();

                menuMusic = false;
                gameMusic = true;

            }
        }

        public static void StopMusic()
        {
            
        }

        public static void PlayMenuClickSound()
        {
            // Each Play method relies on LoadSounds having filled its field.
            menuSound.Play();
        }

        public static void PlayGoSound()
        {
            goSound.Play();
        }

        public static void PlayCountSound()
        {
            countSound.Play();
        }

        public static void PlayZapSound()
        {
            zapSound.Play();
        }

        public static void PlayErroSound()
        {
            errorSound.Play();
        }

        public static void PlayPowerUpSound()
        {
            powerUpSound.Play();
        }

        public static void PlaySuccessSound()
        {
            successSound.Play();
        }

        public static void PlaySwapSound()
        {
            swapSound.Play();
        }

        public static void PlayTickSound()
        {
            tickSound.Play();
        }

        public static void PlayDangerSound()
        {
            dangerSound.Play();
        }

        private static SoundEffect zapSound;
        private static SoundEffect errorSound;
        private static SoundEffect powerUpSound;
        private static SoundEffect successSound;
        private static SoundEffect swapSound;
        private static SoundEffect tickSound;
        private static SoundEffect dangerSound;
        private static SoundEffect countSound;
        private static SoundEffect goSound;

        private static SoundEffect menuSound;

    }
}
