using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

namespace GameStateManagement
{
    /// <summary>
    /// The main menu screen is the first thing displayed when the game starts up.
    /// </summary>
    class MainMenuScreen : MenuScreen
    {
        #region Initialization

        /// <summary>
        /// Constructor fills in the menu contents.
        /// </summary>
        public MainMenuScreen()
            : base("Main Menu")
        {
            // Create our menu entries.
            MenuEntry playGameMenuEntry = new MenuEntry("Game Select");
            // The list order set below is Game Select, High Scores, Options, Exit.
            MenuEntry optionsMenuEntry = new MenuEntry("Options");
            MenuEntry playerMenuEntry = new MenuEntry("Player Settings");
            MenuEntry highScoreMenuEntry = new MenuEntry("High Scores");


            MenuEntry quitGameMenuEntry = new MenuEntry("Exit");

            // Hook up menu event handlers.
            playGameMenuEntry.Selected += PlayGameMenuEntrySelected;
            playerMenuEntry.Selected += UserMenuEntrySelected;
            highScoreMenuEntry.Selected += ScoreMenuEntrySelected;
            optionsMenuEntry.Selected += OptionsMenuEntrySelected;
            // Exit is routed through OnCancel. Choosing it runs the same confirmation as the
            // cancel button, using the override further down.
            quitGameMenuEntry.Selected += OnCancel;

            // Add entries to the menu.
            MenuEntries.Add(playGameMenuEntry);
            MenuEntries.Add(highScoreMenuEntry);
            MenuEntries.Add(optionsMenuEntry);
            MenuEntries.Add(quitGameMenuEntry);
        }

        public override void HasLoaded()
        {
        }

        /// <summary>
        /// Offers to create an online name only while the stored user name is empty.
        /// </summary>
        private void CheckForUser()
        {
            // An empty name counts as no online name yet.
            if (Helper.Global.UserName == "")
            {
                AlertScreen alert = new AlertScreen("Welcome, would you like to create a online name?");
                alert.AcceptText = "Yes";
                alert.CancelText = "No";
                alert.Accepted += ConfirmUserMessageBoxAccepted;
                // A null controlling player lets any player answer the prompt.
                ScreenManager.AddScreen(alert, null);
            }
        }

        /// <summary>
        /// Load the content
        /// </summary>
        public override void LoadContent()
        {
            // The base content loads first. This runs each time a main menu is loaded, and the
            // pause menu's quit builds a new one. Each return from a game therefore reloads the
            // data and restarts the menu music.
            base.LoadContent();
            Helper.Global.LoadData();
            Helper.SoundPlayer.PlayMenuMusic();
        }

        #endregion

        #region Handle Input

        /// <summary>
        /// Event handler for when the user selects yes on the "would you like
        /// to create a online name" message box.
        /// </summary>
        void ConfirmUserMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            // Opens the same screen as the Player Settings handler.
            ScreenManager.AddScreen(new TouchAccountMenuScreen(), e.PlayerIndex);
        }

        /// <summary>
        /// Event handler for when the High Scores menu entry is selected.
        /// </summary>
        void ScoreMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new ScoreMenuScreen(), e.PlayerIndex);
        }

        /// <summary>
        /// Event handler for when the Game menu entry is selected.
        /// </summary>
        void PlayGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new GameMenuScreen(), e.PlayerIndex);
        }


        /// <summary>
        /// Event handler for when the Player Settings menu entry is selected.
        /// </summary>
        void UserMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new TouchAccountMenuScreen(), e.PlayerIndex);
        }
  

        void SurvivalMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new SurvivalMenuScreen(), e.PlayerIndex);
        }

        void BlitzMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new BlitzMenuScreen(), e.PlayerIndex);
        }

        /// <summary>
        /// Event handler for when the Options menu entry is selected.
        /// </summary>
        void OptionsMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new OptionsMenuScreen(), e.PlayerIndex);
        }

        /// <summary>
        /// When the user selects exit
        /// </summary>
        protected override void OnCancel(PlayerIndex playerIndex)
        {
            // Exit is never immediate. The game closes only when the alert's accept fires, and
            // dismissing the alert leaves the main menu as it was.
            AlertScreen alert = new AlertScreen("Are you sure you want to exit?");
            alert.AcceptText = "Exit";
            alert.Accepted += ConfirmExitMessageBoxAccepted;
            // The alert takes the player who cancelled, so only that player can answer it.
            ScreenManager.AddScreen(alert, playerIndex);
        }
        /// <summary>
        /// Event handler for when the user selects ok on the "are you sure
        /// you want to exit" message box.
        /// </summary>
        void ConfirmExitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            // Game.Exit ends the whole application, not only this screen.
            ScreenManager.Game.Exit();
        }


        #endregion
    }
}
