namespace GameStateManagement
{
    /// <summary>
    /// The sub menu that shows the high score tables for each game
    /// </summary>
    class ScoreMenuScreen : MenuScreen
    {
        #region Initialization

        /// <summary>
        /// Constructor.
        /// </summary>
        public ScoreMenuScreen()
            : base("High Scores")
        {
            // Create our menu entries.
            MenuEntry arcadeMenuEntry = new MenuEntry("Arcade");
            // The list order matches the game menu: Arcade, Survival, both Time Attack modes, then
            // Back.
            MenuEntry survivalMenuEntry = new MenuEntry("Survival");

            // "Arcade Time Attack" maps to GameType.Blitz and "Survival Time Attack" to
            // GameType.SurvivalBlitz.
            MenuEntry blitzMenuEntry = new MenuEntry("Arcade Time Attack");
            MenuEntry survivalBlitzMenuEntry = new MenuEntry("Survival Time Attack");


            MenuEntry backMenuEntry = new MenuEntry("Back");

            // Hook up menu event handlers.
            arcadeMenuEntry.Selected += ArcadeGameMenuEntrySelected;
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
        void ArcadeGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Load the loading screen and the highscore screen as well
             LoadingScreen.Load(ScreenManager, true, e.PlayerIndex, 
                                new LeaderBoardScreen(GameType.Arcade));
        }

        /// <summary>
        /// Each table opens through LoadingScreen with true, unlike the pause menu's quit, which
        /// passes false. It also passes the index of the player who selected it and a
        /// LeaderBoardScreen for one GameType.
        /// </summary>
        void SurvivalMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Load the loading screen and the highscore screen as well
            LoadingScreen.Load(ScreenManager, true, e.PlayerIndex,
                               new LeaderBoardScreen(GameType.Survival));
        }


        void BlitzMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Load the loading screen and the highscore screen as well
            LoadingScreen.Load(ScreenManager, true, e.PlayerIndex,
                               new LeaderBoardScreen(GameType.Blitz));
           
        }

        void SurvivalBlitzMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Load the loading screen and the highscore screen as well
            LoadingScreen.Load(ScreenManager, true, e.PlayerIndex,
                               new LeaderBoardScreen(GameType.SurvivalBlitz));
            
        }

        /// <summary>
        /// We are just closing this menuy, it is not a confirm
        /// </summary>
        void BackMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Closes only this menu and returns to the main menu beneath it.
            ExitScreen();
        }

        /// <summary>
        /// Event handler for when the Exit menu entry is selected.
        /// </summary>
        void ConfirmExitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            // Game.Exit ends the whole application.
            ScreenManager.Game.Exit();
        }


        #endregion
    }
}
