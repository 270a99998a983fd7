/*
 * Shows a sound options menu with two volume entries and a Back entry. Selecting a volume entry
 * raises that level by 0.1 through Helper.SoundPlayer, wrapping from full back to zero, and then
 * rewrites both labels. Leaving the menu saves the options through Helper.Global before the base
 * cancel runs.
 */
namespace GameStateManagement
{
    /// <summary>
    /// The options menu for the game
    /// </summary>
    class OptionsMenuScreen : MenuScreen
    {
        #region Fields

        #region menu entries
        /// <summary>
        /// These are kept as fields so SetMenuEntryText can rewrite their labels after each change.
        /// </summary>
        MenuEntry sfxVolume;
        MenuEntry musicVolume;
        #endregion

        #endregion

        #region Initialization


        /// <summary>
        /// Constructor.
        /// </summary>
        public OptionsMenuScreen()
            : base("Options")
        {

            // Both entries start with empty text because SetMenuEntryText fills in the labels.
            // They must both exist before that call, since it writes to each of them.
            sfxVolume = new MenuEntry(string.Empty);
            musicVolume = new MenuEntry(string.Empty);
            SetMenuEntryText();


            MenuEntry back = new MenuEntry("Back");


            sfxVolume.Selected += SfxVolumeSelected;
            musicVolume.Selected += MusicVolumeSelected;
            

            // Back goes through OnCancel, so leaving by this entry also saves the options.
            back.Selected += OnCancel;

            // Add entries to the menu.
            MenuEntries.Add(sfxVolume);
            MenuEntries.Add(musicVolume);
      


            MenuEntries.Add(back);
        }

        private void SetMenuEntryText()
        {
            // Volumes run from 0 to 1 and are shown scaled by 10 with "#.#", so 0.5 reads 5 and
            // 0.75 reads 7.5. A zero volume takes the else branch and is written as a literal 0.
            if (Helper.SoundPlayer.GetSFXVolume() > 0f)
            {
                sfxVolume.Text = "SFX volume: " + (Helper.SoundPlayer.GetSFXVolume() * 10f).ToString("#.#");
            }
            else
            {
                sfxVolume.Text = "SFX volume: 0";
            }

            if (Helper.SoundPlayer.GetMusicVolume() > 0f)
            {
                musicVolume.Text = "Music volume: " + (Helper.SoundPlayer.GetMusicVolume() * 10f).ToString("#.#");
            }
            else
            {
                musicVolume.Text = "Music volume: 0";
            }

        }

        #endregion

        #region Handle Input




        /// <summary>
        /// Event handler for when the SFX volume menu entry is selected.
        /// </summary>
        void SfxVolumeSelected(object sender, PlayerIndexEventArgs e)
        {
            // A full volume wraps to zero. Otherwise the level rises by 0.1, clamped so it lands
            // exactly on 1. For example, from 0.95 the sum is at least 1, so the level becomes 1,
            // and the next selection sets it to 0.
            if (Helper.SoundPlayer.GetSFXVolume() >= 1f)
            {
                Helper.SoundPlayer.SetSFXVolume(0f);
            }
            else
            {
                if (Helper.SoundPlayer.GetSFXVolume() + .1f >= 1f)
                {
                    Helper.SoundPlayer.SetSFXVolume(1f);
                }
                else
                {
                    Helper.SoundPlayer.SetSFXVolume(Helper.SoundPlayer.GetSFXVolume() + .1f);
                }
            }
            SetMenuEntryText();
        }
        /// <summary>
        /// Event handler for when the Music volume menu entry is selected.
        /// </summary>
        void MusicVolumeSelected(object sender, PlayerIndexEventArgs e)
        {
            // Music uses the same step, clamp and wrap rule as SFX.
            if (Helper.SoundPlayer.GetMusicVolume() >= 1f)
            {
                Helper.SoundPlayer.SetMusicVolume(0f);
            }
            else
            {
                if (Helper.SoundPlayer.GetMusicVolume() + .1f >= 1f)
                {
                    Helper.SoundPlayer.SetMusicVolume(1f);
                }
                else
                {
                    Helper.SoundPlayer.SetMusicVolume(Helper.SoundPlayer.GetMusicVolume() + .1f);
                }
            }
            SetMenuEntryText();
        }


      /// <summary>
        /// When the user cancels the options menu
        /// </summary>
        protected override void OnCancel(Microsoft.Xna.Framework.PlayerIndex playerIndex)
        {
           // save the options
             Helper.Global.SaveOptions();
            // The options are saved before the base cancel handling runs.
            base.OnCancel(playerIndex);
        }

        #endregion
    }
}
