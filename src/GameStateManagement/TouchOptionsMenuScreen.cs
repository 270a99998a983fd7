/*
 * Options menu built from texture-only buttons: SFX volume, music volume, a sign-in or sign-out
 * toggle for the Twitter controller, delete local scores, and back. Each volume button cycles its
 * volume in steps of 0.1, and its texture is picked from an 11-entry array indexed by volume * 10.
 * The Twitter button's texture follows the login state, and Update re-checks it every frame.
 * Deleting scores goes through a confirmation alert. Leaving through the back button or cancel
 * saves the options before the screen closes.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;
using XNATweener;
using Twitter;
using Sce.PlayStation.HighLevel.JsonHelper;

namespace GameStateManagement
{
    /// <summary>
    /// The options screen is brought up over the top of the main menu
    /// screen, and gives the user a chance to configure the game
    /// in various hopefully useful ways.
    /// </summary>
    class TouchOptionsMenuScreen : TouchMenuScreen
    {
        #region Fields

        /// <summary>
        /// These three entries are kept as fields because their textures are swapped after
        /// LoadContent: the two volume entries in SetMenuEntryTextures and the Twitter entry in
        /// Update.
        /// </summary>
        TouchMenuEntry sfxVolume;
        TouchMenuEntry musicVolume;
        TouchMenuEntry twitterGameMenuEntry;

        /// <summary>
        /// Eleven slots, one for each volume step from 0.0 to 1.0 in tenths. Index 10 is the
        /// texture for full volume.
        /// </summary>
        static Texture2D[] sfxTextures = new Texture2D[11];
        static Texture2D[] musicTextures = new Texture2D[11];
        static Texture2D backTexture;
        static Texture2D deleteTexture;
        static Texture2D twitterSignInTexture;
        static Texture2D twitterSignOutTexture;

        /// <summary>
        /// One manager for every instance, like the textures it loads, so each asset is loaded once.
        /// </summary>
        static ContentManager content;

        #endregion

        #region Initialization


        /// <summary>
        /// Constructor.
        /// </summary>
        public TouchOptionsMenuScreen() : base("Options")
        {
            // Default vertical position of the menu. The other constructor lets a caller choose
            // it, and the pause menu passes 100.
            yLocation = 210;
        }
        /// <summary>
        /// Constructor to set the y position of the menu screen
        /// </summary>
        /// <param name="yPos"></param>
        public TouchOptionsMenuScreen(int yPos) : base("Options")
        {
            yLocation = yPos;
        }

        public override void LoadContent()
        {
            base.LoadContent();

            // Created once and shared across instances, like the static textures it fills.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            if (backTexture == null)
                backTexture = content.Load<Texture2D>(@"UI/MenuBtns/Back_Menu_Btn");
            if(deleteTexture == null)
                deleteTexture = content.Load<Texture2D>("UI/MenuBtns/Delete_Menu_Btn");

            if(twitterSignInTexture == null)
                twitterSignInTexture = content.Load<Texture2D>("UI/MenuBtns/Twitter_Sign_In_Btn");
            if(twitterSignOutTexture == null)
                twitterSignOutTexture = content.Load<Texture2D>("UI/MenuBtns/Twitter_Sign_Out_Btn");

            // The inclusive bound of 10 fills all 11 slots of each volume array.
            for (int i = 0; i <= 10; i++)
            {
                if(sfxTextures[i] == null)
                    sfxTextures[i] = content.Load<Texture2D>("UI/MenuBtns/SFX/SFX_Menu_Btn_" + i);
                if(musicTextures[i] == null)
                    musicTextures[i] = content.Load<Texture2D>("UI/MenuBtns/Music/Music_Menu_Btn_" + i);
            }

            // This texture is only used for its width, to centre the button column horizontally.
            Texture2D optionButtonTexture = content.Load<Texture2D>("UI/Menu_Btn");
            sfxVolume = new TouchMenuEntry(string.Empty);
            sfxVolume.Texture = sfxTextures[(int)(Helper.SoundPlayer.GetSFXVolume() * 10)];
            musicVolume = new TouchMenuEntry(string.Empty);
            musicVolume.Texture = musicTextures[(int)(Helper.SoundPlayer.GetSFXVolume() * 10)];
            // Sets both volume textures from the current volumes before the entries are shown.
            SetMenuEntryTextures();
           
            TouchMenuEntry deleteScoresMenuEntry = new TouchMenuEntry("");
            deleteScoresMenuEntry.Texture = deleteTexture;

            twitterGameMenuEntry = new TouchMenuEntry("");
            // Picks the sign-out image when logged in and the sign-in image otherwise. Update
            // repeats this check every frame.
            if (TwitterController.Controller.IsLoggedIn())
                twitterGameMenuEntry.Texture = twitterSignOutTexture;
            else
                twitterGameMenuEntry.Texture = twitterSignInTexture;
            twitterGameMenuEntry.Selected += TwitterEntrySelected;

            TouchMenuEntry backEntry = new TouchMenuEntry("");
            backEntry.Texture = backTexture;
            sfxVolume.Selected += SfxVolumeSelected;
            musicVolume.Selected += MusicVolumeSelected;

            deleteScoresMenuEntry.Selected += DeleteScoresSelected;
            // The back entry goes through OnCancel, so it shares the options save that the cancel
            // path performs.
            backEntry.Selected += OnCancel;
            yPadding = 10;
            xPadding = 0;
            // Centres the column: an 800-wide viewport and a 300-wide button texture give x = 250.
            xLocation = (ScreenManager.GraphicsDevice.Viewport.Width - optionButtonTexture.Width) / 2;

            // MenuEntries holds one list per row, so this builds five rows with one entry each.
            List<TouchMenuEntry> firstOption = new List<TouchMenuEntry>();
            List<TouchMenuEntry> secondOption = new List<TouchMenuEntry>();
            List<TouchMenuEntry> thirdOption = new List<TouchMenuEntry>();
            List<TouchMenuEntry> fourthOption = new List<TouchMenuEntry>();
            List<TouchMenuEntry> fifthOption = new List<TouchMenuEntry>();
            
            firstOption.Add(sfxVolume);
            secondOption.Add(musicVolume);
            thirdOption.Add(twitterGameMenuEntry);
            fourthOption.Add(deleteScoresMenuEntry);
            fifthOption.Add(backEntry);

            MenuEntries.Add(firstOption);
            MenuEntries.Add(secondOption);
            MenuEntries.Add(thirdOption);
            MenuEntries.Add(fourthOption);
            MenuEntries.Add(fifthOption);
        }

        /// <summary>
        /// Swaps the slider textures to match the volumes; the entries carry no text.
        /// </summary>
        private void SetMenuEntryTextures()
        {
            // Truncates volume * 10 to an index. The selection handlers keep each volume between 0
            // and 1, which keeps the index within 0..10; for example, a volume of 0.5 selects
            // texture 5.
            sfxVolume.Texture = sfxTextures[(int)(Helper.SoundPlayer.GetSFXVolume() * 10)];
            musicVolume.Texture = musicTextures[(int)(Helper.SoundPlayer.GetMusicVolume() * 10)];
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
            // Checked every frame so the button follows login changes made after LoadContent, such
            // as those from the flow started in TwitterEntrySelected.
            if (TwitterController.Controller.IsLoggedIn())
                twitterGameMenuEntry.Texture = twitterSignOutTexture;
            else
                twitterGameMenuEntry.Texture = twitterSignInTexture;
        }

        void TwitterEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Toggles the session: when logged in it calls Delete, otherwise it starts
            // RunAuthorization.
            if (Twitter.TwitterController.Controller.IsLoggedIn())
            {
                TwitterController.Controller.Delete();
            } 
            else
            {
                TwitterController.Controller.RunAuthorization(true, true, true);
            }
        }

        void DetailsEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new TouchAccountMenuScreen((int)this.yLocation), e.PlayerIndex);
        }

        /// <summary>
        /// Event handler for when the sfx volume menu entry is selected.
        /// </summary>
        void SfxVolumeSelected(object sender, PlayerIndexEventArgs e)
        {
            //This will increase the sfx by 0.1 as well as setting the texture

            if(Helper.SoundPlayer.GetSFXVolume() >= 1)
            {
                // Volume cycles: a full volume wraps back to 0 on the next tap.
                Helper.SoundPlayer.SetSFXVolume(0);
            }
            else
            {
                // Steps that would reach or pass 1 are clamped to exactly 1. For example, 0.95 +
                // 0.1 = 1.05 becomes 1, and the tap after that wraps to 0.
                if(Helper.SoundPlayer.GetSFXVolume() + 0.1f >= 1)
                {
                    Helper.SoundPlayer.SetSFXVolume(1);
                }
                else
                {
                    Helper.SoundPlayer.SetSFXVolume(Helper.SoundPlayer.GetSFXVolume() + 0.1f);
                }

               
            }
            // Refreshes the textures so the button shows the new volume.
            SetMenuEntryTextures();
        }
        /// <summary>
        /// Event handler for when deleting the scores is confirmed.
        /// </summary>
        void ConfirmDeleteMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            // Scores are reset first and then saved, so the persisted high scores are emptied too.
            // A single-button alert then confirms the deletion.
            Helper.Global.ResetScores();
            Helper.Global.SaveHighScores();
            AlertScreen alert = new AlertScreen("Scores Deleted");
            alert.AcceptText = "OK";
            alert.SingleButton = true;
            this.ScreenManager.AddScreen(alert, e.PlayerIndex);
        }
        /// <summary>
        /// Event handler for when the Delete scores menu entry is selected.
        /// </summary>
        void DeleteScoresSelected(object sender, PlayerIndexEventArgs e)
        {
            AlertScreen alert = new AlertScreen("Delete local scores?");
            alert.AcceptText = "Yes";
            alert.CancelText = "No";
            // Scores are only deleted if the player accepts this alert; choosing No leaves them
            // untouched.
            alert.Accepted += new EventHandler<PlayerIndexEventArgs>(ConfirmDeleteMessageBoxAccepted);
            alert.YesSelected = false;
            this.ScreenManager.AddScreen(alert, e.PlayerIndex);
        }
        /// <summary>
        /// Event handler for when the music menu entry is selected
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void MusicVolumeSelected(object sender, PlayerIndexEventArgs e)
        {
            //This will increase music by 0.1 as well as setting the texture
            if(Helper.SoundPlayer.GetMusicVolume() >= 1)
            {
                // Same cycle as the SFX entry: a full volume wraps to 0, steps are 0.1, and values
                // at or above 1 are clamped to 1.
                Helper.SoundPlayer.SetMusicVolume(0);
            }
            else
            {
                if(Helper.SoundPlayer.GetMusicVolume() + 0.1f >= 1)
                {
                    Helper.SoundPlayer.SetMusicVolume(1);
                }
                else
                {
                    Helper.SoundPlayer.SetMusicVolume(Helper.SoundPlayer.GetMusicVolume() + 0.1f);
                }

              
            }
            // Refreshes the textures so the music button shows the new volume.
            SetMenuEntryTextures();
        }
        

        protected override void OnCancel(PlayerIndex playerIndex)
        {
            // Saves the options before the base class handles the cancel, so volume changes made
            // on this screen are stored.
            Helper.Global.SaveOptions();
            base.OnCancel(playerIndex);
        }

        #endregion
    }
}
