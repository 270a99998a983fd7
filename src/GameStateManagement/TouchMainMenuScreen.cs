using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using NordeRix;
using Blobs;
using Helper;
using System.Collections.Generic;

namespace GameStateManagement
{
    /// <summary>
    /// The main menu screen is the first thing displayed when the game starts up.
    /// </summary>
    internal class TouchMainMenuScreen : TouchMenuScreen
    {
        ContentManager content;

        static Texture2D gameTexture;
        static Texture2D scoreTexture;
        static Texture2D optionsTexture;
        static Texture2D tutorialTexture;
        static Texture2D creditsTexture;

        public TouchMainMenuScreen()
            : base("Main Menu")
        {
        }

        //Executes when the menu screen has loaded all its content.
        public override void HasLoaded()
        {

        }

        /// <summary>
        /// Loads graphics content for this screen. This uses the shared ContentManager
        /// provided by the Game class, so the content will remain loaded forever.
        /// Whenever a subsequent MainMenuScreen tries to load this same content,
        /// it will just get back another reference to the already loaded data.
        /// </summary>
        public override void LoadContent()
        {
            base.LoadContent();

            // Each screen gets its own ContentManager, but the textures are static, so once loaded
            // they are reused by every later instance.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            // The null checks keep the static textures from being reloaded when the main menu is
            // shown again.
            if (gameTexture == null)
                gameTexture = content.Load<Texture2D>("UI/MenuBtns/Game_Menu_Btn");
            if (scoreTexture == null)
                scoreTexture = content.Load<Texture2D>("UI/MenuBtns/Scores_Menu_Btn");
            if (creditsTexture == null)
                creditsTexture = content.Load<Texture2D>("UI/MenuBtns/Credits_Menu_Btn");
            if (tutorialTexture == null)
                tutorialTexture = content.Load<Texture2D>("UI/MenuBtns/Tutorial_Menu_Btn");
            if (optionsTexture == null)
                optionsTexture = content.Load<Texture2D>("UI/MenuBtns/Options_Menu_Btn");

            // Create our menu entries.
            TouchMenuEntry playGameMenuEntry = new TouchMenuEntry("");
            playGameMenuEntry.Texture = gameTexture;

            TouchMenuEntry optionsMenuEntry = new TouchMenuEntry("");
            optionsMenuEntry.Texture = optionsTexture;

            TouchMenuEntry scoresMenuEntry = new TouchMenuEntry("");
            scoresMenuEntry.Texture = scoreTexture;

            TouchMenuEntry creditsMenuEntry = new TouchMenuEntry("");
            creditsMenuEntry.Texture = creditsTexture;

            TouchMenuEntry tutorialMenuEntry = new TouchMenuEntry("");
            tutorialMenuEntry.Texture = tutorialTexture;

            // Hook up menu event handlers.
            playGameMenuEntry.Selected += PlayGameMenuEntrySelected;
            scoresMenuEntry.Selected += ScoreMenuEntrySelected;
            optionsMenuEntry.Selected += OptionsMenuEntrySelected;
            creditsMenuEntry.Selected += CreditsMenuEntrySelected;
            tutorialMenuEntry.Selected += TutorialMenuEntrySelected;

            // Each row list is a horizontal row of entries; one entry per row gives a single
            // vertical column.
            List<TouchMenuEntry> row1 = new List<TouchMenuEntry>();
            List<TouchMenuEntry> row2 = new List<TouchMenuEntry>();
            List<TouchMenuEntry> row3 = new List<TouchMenuEntry>();
            List<TouchMenuEntry> row4 = new List<TouchMenuEntry>();
            List<TouchMenuEntry> row5 = new List<TouchMenuEntry>();
            row1.Add(playGameMenuEntry);
            row2.Add(scoresMenuEntry);
            row3.Add(optionsMenuEntry);
            row4.Add(tutorialMenuEntry);
            row5.Add(creditsMenuEntry);

            // Add entries to the menu.
            MenuEntries.Add(row1);
            MenuEntries.Add(row2);
            MenuEntries.Add(row3);
            MenuEntries.Add(row4);
            MenuEntries.Add(row5);

            // Load Save data or create new save data.
            Global.LoadData();
            // Play the music.
            SoundPlayer.PlayMenuMusic();

            // Set other settings.
            xPadding = 0;
            yPadding = 10;
            yLocation = 210;
        }


        /// <summary>
        /// Updates the background music and other menu screen logic.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        //Entry selected events
        private void ScoreMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new TouchScoresMenuScreen(), e.PlayerIndex);
        }
        private void TutorialMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            LoadingScreen.Load(ScreenManager, true, e.PlayerIndex, new TutorialScreen());
        }
        private void CreditsMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new CreditsScreen(), e.PlayerIndex);
        }
        /// <summary>
        /// Event handler for when the Play Game menu entry is selected.
        /// </summary>
        void PlayGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new TouchGameMenuScreen(), e.PlayerIndex);
        }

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



        void OptionsMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new TouchOptionsMenuScreen(), e.PlayerIndex);
        }

        /// <summary>
        /// Cancelling the main menu does nothing.
        /// </summary>
        protected override void OnCancel(PlayerIndex playerIndex)
        {
        }

        /// <summary>
        /// Event handler for when the user selects ok on the "are you sure
        /// you want to exit" message box.
        /// </summary>
        void ConfirmExitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.Game.Exit();
        }
    }
}
