/*
 * Pause menu shown over gameplay with three stacked texture buttons: resume, options and quit.
 * Resume reuses the cancel path, options opens the options menu at this menu's height, and quit
 * asks for confirmation before reloading the title and main menu screens through the loading
 * screen. The button textures are static and each is loaded only while it is still null.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;
using XNATweener;
namespace GameStateManagement
{
    /// <summary>
    /// The pause menu comes up over the top of the game,
    /// giving the player options to resume or quit.
    /// </summary>
    class TouchPauseMenuScreen : TouchMenuScreen
    {
        /// <summary>
        /// Static and shared across instances; LoadContent loads each texture only while it is
        /// still null.
        /// </summary>
        static Texture2D resumeTexture;
        static Texture2D optionsTexture;
        static Texture2D quitTexture;

        /// <summary>
        /// This is an instance field, so each pause menu creates its own ContentManager, but the
        /// shared textures are still loaded only once.
        /// </summary>
        ContentManager content; 


        #region Initialization


        /// <summary>
        /// Constructor.
        /// </summary>
        public TouchPauseMenuScreen()
            : base("Paused")
        {
        }
       

        public override void LoadContent()
        {
            base.LoadContent();

            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            if(resumeTexture == null)
                resumeTexture = content.Load<Texture2D>("UI/MenuBtns/Resume_Menu_Btn");
            if(optionsTexture == null)
                optionsTexture = content.Load<Texture2D>("UI/MenuBtns/Options_Menu_Btn");
            if(quitTexture == null)
                quitTexture = content.Load<Texture2D>("UI/MenuBtns/Quit_Menu_Btn");

            TouchMenuEntry resumeGameMenuEntry = new TouchMenuEntry("");
            resumeGameMenuEntry.Texture = resumeTexture;
            TouchMenuEntry optionsMenuEntry = new TouchMenuEntry("");
            optionsMenuEntry.Texture = optionsTexture;
            TouchMenuEntry quitGameMenuEntry = new TouchMenuEntry("");
            quitGameMenuEntry.Texture = quitTexture;

            // Resume is wired to OnCancel, so resuming takes the same path as the cancel input.
            resumeGameMenuEntry.Selected += OnCancel;
            optionsMenuEntry.Selected += OptionsMenuEntrySelected;
            quitGameMenuEntry.Selected += QuitGameMenuEntrySelected;

            // Three rows with one entry each, in the order resume, options, quit.
            List<TouchMenuEntry> firstOption = new List<TouchMenuEntry>();
            List<TouchMenuEntry> secondOption = new List<TouchMenuEntry>();
            List<TouchMenuEntry> thirdOption = new List<TouchMenuEntry>();
            firstOption.Add(resumeGameMenuEntry);
            secondOption.Add(optionsMenuEntry);
            thirdOption.Add(quitGameMenuEntry);
            MenuEntries.Add(firstOption);
            MenuEntries.Add(secondOption);
            MenuEntries.Add(thirdOption);

            // The yLocation of 100 matches the height passed to the options screen in
            // OptionsMenuEntrySelected.
            yLocation = 100;
            yPadding = 10;
        }

        #endregion


        #region Handle Input

        /// <summary>
        /// Event handler for when quitting the game is confirmed.
        /// </summary>
        void ConfirmQuitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            // Replaces the current screens with the background, title and main menu through the
            // loading screen. The title screen is constructed with a value of 0.65f here.
            LoadingScreen.Load(ScreenManager, true, null, new BackgroundScreen(), new TitleScreen(0.65f), new TouchMainMenuScreen());
        }

        /// <summary>
        /// Event handler for when the Quit Game menu entry is selected.
        /// </summary>
        void QuitGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {

            // The quit only happens if the player accepts this alert.
            AlertScreen alert = new AlertScreen("Are you sure you want to quit this game?");
            alert.AcceptText = "Quit";
            alert.Accepted += new EventHandler<PlayerIndexEventArgs>(ConfirmQuitMessageBoxAccepted);
            alert.YesSelected = false;
            // The alert is added for ControllingPlayer, not for the player index passed in with
            // the event.
            ScreenManager.AddScreen(alert, ControllingPlayer);
        }

        #endregion

        void OptionsMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Opens options at y = 100, matching this menu's own yLocation.
            ScreenManager.AddScreen(new TouchOptionsMenuScreen(100), e.PlayerIndex);
        }
    }
}
