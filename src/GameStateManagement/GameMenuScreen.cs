namespace GameStateManagement
{
    /// <summary>
    /// The sub menu that shows the games you can play
    /// </summary>
    class GameMenuScreen : MenuScreen
    {
        #region Initialization

        /// <summary>
        /// Constructor.
        /// </summary>
        public GameMenuScreen()
            : base("Game")
        {
            // Create our menu entries.
            MenuEntry arcadeMenuEntry = new MenuEntry("Arcade");
            // The Add calls below set the list order: Arcade, Survival, Arcade Time Attack,
            // Survival Time Attack, then Back.
            MenuEntry survivalMenuEntry = new MenuEntry("Survival");

            // The two Time Attack entries open the Blitz and SurvivalBlitz difficulty screens.
            MenuEntry blitzMenuEntry = new MenuEntry("Arcade Time Attack");
            MenuEntry survivalBlitzMenuEntry = new MenuEntry("Survival Time Attack");


            MenuEntry backMenuEntry = new MenuEntry("Back");

            // Hook up menu event handlers.
            arcadeMenuEntry.Selected += PlayGameMenuEntrySelected;
            survivalMenuEntry.Selected += SurvivalMenuEntrySelected;

            blitzMenuEntry.Selected += BlitzMenuEntrySelected;
            survivalBlitzMenuEntry.Selected += SurvivalBlitzMenuEntrySelected;
            
            backMenuEntry.Selected += BackMenuEntrySelected;

            // Add entries to the menu.
            MenuEntries.Add(arcadeMenuEntry);
            MenuEntries.Add(survivalMenuEntry);
            MenuEntries.Add(blitzMenuEntry);
            MenuEntries.Add(survivalBlitzMenuEntry);
            
            MenuEntries.Add(backMenuEntry);
        }


        #endregion

        #region Handle Input


        /// <summary>
        /// Event handler for selecting the Game menu ebtry.
        /// </summary>
        void PlayGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // AddScreen layers the difficulty picker over this menu, so this menu stays beneath it
            // and shows again once the picker exits.
            ScreenManager.AddScreen(new ArcadeMenuScreen(), e.PlayerIndex);
        }

        void SurvivalMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new SurvivalMenuScreen(), e.PlayerIndex);
        }

        void BlitzMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new BlitzMenuScreen(), e.PlayerIndex);
        }

        void SurvivalBlitzMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new SurvivalBlitzMenuScreen(), e.PlayerIndex);
        }

        /// <summary>
        /// We are just closing this menuy, it is not a confirm
        /// </summary>
        void BackMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Closes only this menu and returns to the menu underneath. The game keeps running.
            ExitScreen();
        }

        /// <summary>
        /// Event handler for when the Exit menu entry is selected.
        /// </summary>
        void ConfirmExitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            // Game.Exit ends the whole application, not just this screen.
            ScreenManager.Game.Exit();
        }


        #endregion
    }
}
