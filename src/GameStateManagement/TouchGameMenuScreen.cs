using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using NordeRix;

namespace GameStateManagement
{
    /// <summary>
    /// The menu screen for choosing a game mode.
    /// </summary>
    internal class TouchGameMenuScreen : TouchMenuScreen
    {
#region Variables

        static Texture2D backTexture;
        static Texture2D arcadeTexture;
        static Texture2D survivalTexture;
        static Texture2D arcadeTimeTexture;
        static Texture2D survivalTimeTexture;


        ContentManager content;
        #endregion
#region Main methods

        public TouchGameMenuScreen()
            : base("Game Select")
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

            // As in the main menu, the textures are static and only loaded once, while the
            // ContentManager belongs to each screen.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            if (backTexture == null)
                backTexture = content.Load<Texture2D>("UI/MenuBtns/Back_Menu_Btn");
            if (arcadeTexture == null)
                arcadeTexture = content.Load<Texture2D>("UI/MenuBtns/Arcade_Menu_Btn");
            if (survivalTexture == null)
                survivalTexture = content.Load<Texture2D>("UI/MenuBtns/Survival_Menu_Btn");
            if (arcadeTimeTexture == null)
                arcadeTimeTexture = content.Load<Texture2D>("UI/MenuBtns/Arcade_Time_Menu_Btn");
            if (survivalTimeTexture == null)
                survivalTimeTexture = content.Load<Texture2D>("UI/MenuBtns/Survival_Time_Menu_Btn");

            // All entries use an empty string as their text; the button image carries the label.
            TouchMenuEntry arcadeMenuEntry = new TouchMenuEntry("");
            arcadeMenuEntry.Texture = arcadeTexture;

            TouchMenuEntry survivalMenuEntry = new TouchMenuEntry("");
            survivalMenuEntry.Texture = survivalTexture;

            TouchMenuEntry arcadeTimeMenuEntry = new TouchMenuEntry("");
            arcadeTimeMenuEntry.Texture = arcadeTimeTexture;

            TouchMenuEntry survivalTimeMenuEntry = new TouchMenuEntry("");
            survivalTimeMenuEntry.Texture = survivalTimeTexture;

            TouchMenuEntry backMenuEntry = new TouchMenuEntry("");
            backMenuEntry.Texture = backTexture;

            // Hook up menu event handlers.
            arcadeMenuEntry.Selected += PlayGameMenuEntrySelected;
            survivalMenuEntry.Selected += SurvivalMenuEntrySelected;
            // The arcade time entry uses Blitz and the survival time entry uses SurvivalBlitz.
            arcadeTimeMenuEntry.Selected += BlitzMenuEntrySelected;
            survivalTimeMenuEntry.Selected += SurvivalBlitzMenuEntrySelected;
            backMenuEntry.Selected += BackMenuEntrySelected;


            System.Collections.Generic.List<TouchMenuEntry> row1 = new System.Collections.Generic.List<TouchMenuEntry>();
            System.Collections.Generic.List<TouchMenuEntry> row2 = new System.Collections.Generic.List<TouchMenuEntry>();
            System.Collections.Generic.List<TouchMenuEntry> row3 = new System.Collections.Generic.List<TouchMenuEntry>();
            System.Collections.Generic.List<TouchMenuEntry> row4 = new System.Collections.Generic.List<TouchMenuEntry>();
            System.Collections.Generic.List<TouchMenuEntry> row5 = new System.Collections.Generic.List<TouchMenuEntry>();
            row1.Add(arcadeMenuEntry);
            row2.Add(survivalMenuEntry);
            row3.Add(arcadeTimeMenuEntry);
            row4.Add(survivalTimeMenuEntry);
            row5.Add(backMenuEntry);

            // Add entries to the menu.
            MenuEntries.Add(row1);
            MenuEntries.Add(row2);
            MenuEntries.Add(row3);
            MenuEntries.Add(row4);
            MenuEntries.Add(row5);

            // The same layout values as the main menu keep the column at the same place when
            // moving between these screens.
            yPadding = 10;
            xPadding = 0;
            yLocation = 210;
        }

#endregion

#region Screen event handlers

        /// <summary>
        /// Event handler for when the Play Game menu entry is selected.
        /// </summary>
        void PlayGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // GameMode.Aracde is the arcade mode value; the name is used as it stands.
            ScreenManager.AddScreen(new TouchDiffcultyMenuScreen(GameMode.Aracde), e.PlayerIndex);
        }

        void SurvivalMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new TouchDiffcultyMenuScreen(GameMode.Survival), e.PlayerIndex);
        }
        void BlitzMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new TouchDiffcultyMenuScreen(GameMode.Blitz), e.PlayerIndex);
        }

        void SurvivalBlitzMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new TouchDiffcultyMenuScreen(GameMode.SurvivalBlitz), e.PlayerIndex);
        }

        void BackMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // ExitScreen removes only this screen, so the main menu below it is shown again.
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
