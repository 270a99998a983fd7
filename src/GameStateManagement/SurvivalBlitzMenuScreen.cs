/*
 * Offers the difficulty choice for the Survival Time Attack mode. Easy, Medium and Hard each build
 * a new GameplayScreen from their Blobs.Diffuclty value and GameMode.SurvivalBlitz. That screen is
 * handed to LoadingScreen.Load together with the index of the player who chose it. Back closes
 * this screen without starting a game.
 */
namespace GameStateManagement
{
    /// <summary>
    /// This class matches SurvivalMenuScreen entry for entry; only the title and the GameMode
    /// passed to GameplayScreen differ.
    /// </summary>
    class SurvivalBlitzMenuScreen : MenuScreen
    {
        #region Initialization

        /// <summary>
        /// Constructor.
        /// </summary>
        public SurvivalBlitzMenuScreen()
            : base("Survival Time Attack")
        {
            // Create our menu entries.
            MenuEntry easyMenuEntry = new MenuEntry("Easy");
            MenuEntry mediumMenuEntry = new MenuEntry("Medium");

            MenuEntry hardMenuEntry = new MenuEntry("Hard");
            MenuEntry backMenuEntry = new MenuEntry("Back");

            // Hook up menu event handlers.
            easyMenuEntry.Selected += EasyMenuEntrySelected;
            // Each handler is tied to its own entry object, so the order of the adds below does
            // not change which difficulty an entry starts.
            mediumMenuEntry.Selected += MediumMenuEntrySelected;
            hardMenuEntry.Selected += HardMenuEntrySelected;
            backMenuEntry.Selected += BackMenuEntrySelected;

            // Add entries to the menu.
            MenuEntries.Add(easyMenuEntry);
            MenuEntries.Add(mediumMenuEntry);

            MenuEntries.Add(hardMenuEntry);
            MenuEntries.Add(backMenuEntry);
        }


        #endregion

        #region Handle Input


        /// <summary>
        /// The difficulty handlers differ only in the Blobs.Diffuclty value, and the mode is always
        /// GameMode.SurvivalBlitz.
        /// </summary>
        void EasyMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // A new GameplayScreen is built on every selection and passed to LoadingScreen.Load
            // with true and the selecting player's index.
            LoadingScreen.Load(ScreenManager, true, e.PlayerIndex,
                               new GameplayScreen(Blobs.Diffuclty.Easy, 
                                     GameMode.SurvivalBlitz));
        }

        void MediumMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            LoadingScreen.Load(ScreenManager, true, e.PlayerIndex,
                               new GameplayScreen(Blobs.Diffuclty.Medium, 
                                  GameMode.SurvivalBlitz));
        }


        void HardMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            LoadingScreen.Load(ScreenManager, true, e.PlayerIndex,
                               new GameplayScreen(Blobs.Diffuclty.Hard, 
                                GameMode.SurvivalBlitz));

        }

        /// <summary>
        /// Back only closes this screen and starts no game.
        /// </summary>
        void BackMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ExitScreen();
        }

        /// <summary>
        /// Event handler for when the Exit menu entry is selected.
        /// </summary>
        void ConfirmExitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.Game.Exit();
        }


        #endregion
    }
}
