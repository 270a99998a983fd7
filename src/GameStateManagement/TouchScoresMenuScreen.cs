/*
 * High scores menu listing five texture buttons: the arcade, survival, arcade time and survival
 * time leaderboards, plus back. Each leaderboard button opens a LeaderBoardScreen for one GameType
 * through the loading screen, passing the index of the player who selected it. Back exits the
 * screen. LoadContent loads each static texture only while it is still null, then builds the
 * entries, wires their handlers, and sets the layout.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;
using XNATweener;
namespace GameStateManagement
{
    /// <summary>
    /// Menu screen for high scores. Displays a list of leaderboards to choose from
    /// </summary>
    class TouchScoresMenuScreen : TouchMenuScreen
    {
        //Textures used in screen

        static Texture2D backTexture;
        /// <summary>
        /// These static textures are shared across instances, so each image is loaded once.
        /// </summary>
        static Texture2D arcadeTexture;
        static Texture2D survivalTexture;
        static Texture2D arcadeTimeTexture;
        static Texture2D survivalTimeTexture;
        /// <summary>
        /// This is an instance field, so each screen creates its own ContentManager, but it only
        /// loads textures that are still null.
        /// </summary>
        ContentManager content;

        /// <summary>
        /// Constructor.
        /// </summary>
        public TouchScoresMenuScreen()
            : base("High Scores")
        {

        }


        public override void LoadContent()
        {
            base.LoadContent();

            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            if(backTexture == null)
                backTexture = content.Load<Texture2D>(@"UI/MenuBtns/Back_Menu_Btn");           
            if(arcadeTexture == null)
                arcadeTexture = content.Load<Texture2D>("UI/MenuBtns/Arcade_Menu_Btn");
            if(survivalTexture == null)
                survivalTexture = content.Load<Texture2D>("UI/MenuBtns/Survival_Menu_Btn");
            if (arcadeTimeTexture == null)
                arcadeTimeTexture = content.Load<Texture2D>("UI/MenuBtns/Arcade_Time_Menu_Btn");
            if(survivalTimeTexture == null)
                survivalTimeTexture = content.Load<Texture2D>("UI/MenuBtns/Survival_Time_Menu_Btn");
            // All entries have empty text; each one is drawn by its texture alone.
            TouchMenuEntry arcadeMenuEntry = new TouchMenuEntry("");
            arcadeMenuEntry.Texture = arcadeTexture;

            TouchMenuEntry survivalMenuEntry = new TouchMenuEntry("");
            survivalMenuEntry.Texture = survivalTexture;

            TouchMenuEntry arcadeTime = new TouchMenuEntry(""); 
            arcadeTime.Texture = arcadeTimeTexture;

            TouchMenuEntry survivalTime = new TouchMenuEntry("");
            survivalTime.Texture = survivalTimeTexture;

            TouchMenuEntry backEntry = new TouchMenuEntry("");
            backEntry.Texture = backTexture;

            arcadeMenuEntry.Selected += ArcadeMenuEntrySelected;
            survivalMenuEntry.Selected += SurvivalMenuEntrySelected;
            // The two time buttons open the Blitz and SurvivalBlitz leaderboards: arcadeTime maps
            // to Blitz and survivalTime maps to SurvivalBlitz.
            arcadeTime.Selected += BlitzMenuEntrySelected;
            survivalTime.Selected += SurvivalBlitzMenuEntrySelected;
            backEntry.Selected += BackMenuEntrySelected;
            // MenuEntries holds one list per row, so these are five single-entry rows in the order
            // arcade, survival, arcade time, survival time, back.
            List<TouchMenuEntry> firstOption = new List<TouchMenuEntry>();
            List<TouchMenuEntry> secondOption = new List<TouchMenuEntry>();
            List<TouchMenuEntry> thirdOption = new List<TouchMenuEntry>();
            List<TouchMenuEntry> fourthOption = new List<TouchMenuEntry>();
            List<TouchMenuEntry> fifthOption = new List<TouchMenuEntry>();
            firstOption.Add(arcadeMenuEntry);
            secondOption.Add(survivalMenuEntry);
            thirdOption.Add(arcadeTime);
            fourthOption.Add(survivalTime);
            fifthOption.Add(backEntry);
            MenuEntries.Add(firstOption);
            MenuEntries.Add(secondOption);
            MenuEntries.Add(thirdOption);
            MenuEntries.Add(fourthOption);
            MenuEntries.Add(fifthOption);

            yPadding = 10;
            xPadding = 0;
            // Starts at y = 210, the same as the default position of the options menu.
            yLocation = 210;
        }

        /// <summary>
        /// Arcade Menu Entry Selected
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ArcadeMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Goes through LoadingScreen and passes the selecting player's index, so the
            // leaderboard is opened for that player.
            LoadingScreen.Load(ScreenManager, true, e.PlayerIndex, new LeaderBoardScreen(GameType.Arcade)); 
        }
        /// <summary>
        /// Survival Menu Entry Selected
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void SurvivalMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            //Survival
            LoadingScreen.Load(ScreenManager, true, e.PlayerIndex, new LeaderBoardScreen(GameType.Survival)); 
        }
        /// <summary>
        /// Blitz Menu Entry Selected
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void BlitzMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // The arcade time button lands here and opens the Blitz leaderboard.
            LoadingScreen.Load(ScreenManager, true, e.PlayerIndex, new LeaderBoardScreen(GameType.Blitz)); 
        }
        /// <summary>
        /// Survival Blitz Menu Entry Selected
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void SurvivalBlitzMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            //SurvivalBlitz
            LoadingScreen.Load(ScreenManager, true, e.PlayerIndex, new LeaderBoardScreen(GameType.SurvivalBlitz));
        }
        /// <summary>
        /// Back Menu Entry Selected
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void BackMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Closes this menu and returns to the screen beneath it.
            ExitScreen();
        }

        /// <summary>
        /// Event handler for when the Quit Game menu entry is selected.
        /// </summary>
        void ConfirmExitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.Game.Exit();
        }
    }
}
