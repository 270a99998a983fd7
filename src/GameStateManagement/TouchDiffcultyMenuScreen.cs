using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using NordeRix;
using Blobs;

namespace GameStateManagement
{
    /// <summary>
    /// The menu screen for choosing the difficulty of a game mode.
    /// </summary>
    internal class TouchDiffcultyMenuScreen : TouchMenuScreen
    {
#region Variables

        static Texture2D easyTexture;
        static Texture2D mediumTexture;
        static Texture2D hardTexture;
        static Texture2D backTexture;
        ContentManager content;

        /// <summary>
        /// mode is kept so every difficulty handler starts gameplay in the mode chosen on the game
        /// mode menu.
        /// </summary>
        GameMode mode = GameMode.Aracde;

#endregion
#region Main methods

        public TouchDiffcultyMenuScreen(GameMode mode)
            : base("Aracde")
        {
            this.mode = mode;

            // A mode outside these four keeps the base title passed above.
            if (mode == GameMode.Aracde) title = "Arcade";
            else if (mode == GameMode.Blitz) title = "Arcade Time Attack";
            else if (mode == GameMode.Survival) title = "Survival";
            else if (mode == GameMode.SurvivalBlitz) title = "Survival Time Attack";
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

            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            if (easyTexture == null)
                easyTexture = content.Load<Texture2D>("UI/MenuBtns/Easy_Menu_Btn");
            if (mediumTexture == null)
                mediumTexture = content.Load<Texture2D>("UI/MenuBtns/Medium_Menu_Btn");
            if (hardTexture == null)
                hardTexture = content.Load<Texture2D>("UI/MenuBtns/Hard_Menu_Btn");
            if (backTexture == null)
                backTexture = content.Load<Texture2D>("UI/MenuBtns/Back_Menu_Btn");

            TouchMenuEntry easyMenuEntry = new TouchMenuEntry("");
            easyMenuEntry.Texture = easyTexture;

            TouchMenuEntry mediumMenuEntry = new TouchMenuEntry("");
            mediumMenuEntry.Texture = mediumTexture;

            TouchMenuEntry hardMenuEntry = new TouchMenuEntry("");
            hardMenuEntry.Texture = hardTexture;

            TouchMenuEntry backMenuEntry = new TouchMenuEntry("");
            backMenuEntry.Texture = backTexture;

            // Hook up menu event handlers.
            easyMenuEntry.Selected += EasyMenuEntrySelected;
            mediumMenuEntry.Selected += MediumMenuEntrySelected;
            hardMenuEntry.Selected += HardMenuEntrySelected;
            backMenuEntry.Selected += BackMenuEntrySelected;

            System.Collections.Generic.List<TouchMenuEntry> row1 = new System.Collections.Generic.List<TouchMenuEntry>();
            System.Collections.Generic.List<TouchMenuEntry> row2 = new System.Collections.Generic.List<TouchMenuEntry>();
            System.Collections.Generic.List<TouchMenuEntry> row3 = new System.Collections.Generic.List<TouchMenuEntry>();
            System.Collections.Generic.List<TouchMenuEntry> row4 = new System.Collections.Generic.List<TouchMenuEntry>();
            row1.Add(easyMenuEntry);
            row2.Add(mediumMenuEntry);
            row3.Add(hardMenuEntry);
            row4.Add(backMenuEntry);

            // Add entries to the menu.
            MenuEntries.Add(row1);
            MenuEntries.Add(row2);
            MenuEntries.Add(row3);
            MenuEntries.Add(row4);

            yPadding = 10;
            xPadding = 0;
            yLocation = 210;
        }

#endregion

#region Screen event handlers

        /// <summary>
        /// Event handler for when the easy menu entry is selected.
        /// </summary>
        void EasyMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // LoadingScreen.Load with true takes over from the menus to show the gameplay screen;
            // the difficulty value is Diffuclty.Easy as the enum is named.
            LoadingScreen.Load(ScreenManager, true, e.PlayerIndex, new GameplayScreen(Diffuclty.Easy, mode));
        }

        void MediumMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            LoadingScreen.Load(ScreenManager, true, e.PlayerIndex, new GameplayScreen(Diffuclty.Medium, mode));
        }

        void HardMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            LoadingScreen.Load(ScreenManager, true, e.PlayerIndex, new GameplayScreen(Diffuclty.Hard, mode));
        }

        void BackMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Leaves this screen only, returning to the game mode menu.
            ExitScreen();
        }



        /// <summary>
        /// Event handler for when the user selects ok on the "are you sure
        /// you want to exit" message box.
        /// </summary>
        void ConfirmExitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.Game.Exit();
        }

#endregion
    }
}
