/*
 * Menu screen that starts time-attack games. The Easy, Medium and Hard entries each pass a new
 * GameplayScreen with that difficulty and GameMode.Blitz to LoadingScreen.Load, and Back closes
 * this screen. Entries appear in the order they are added to MenuEntries. Each one is wired to its
 * handler through its Selected event, which supplies the selecting player's index.
 */
#region Using Statements
using System.IO.IsolatedStorage;
using System.Xml.Serialization;
using NordeRix;
using Helper;
using Scoreoid;
using Blobs;
#endregion

namespace GameStateManagement
{
    /// <summary>
    /// Lets the player choose the difficulty of an arcade time attack game.
    /// </summary>
    class BlitzMenuScreen : MenuScreen
    {
        #region Initialization
		
        /// <summary>
        /// Constructor.
        /// </summary>
        public BlitzMenuScreen()
            : base("Arcade Time Attack")
        {
            // Create our menu entries.
            MenuEntry easyMenuEntry = new MenuEntry("Easy");
            MenuEntry mediumMenuEntry = new MenuEntry("Medium");
			MenuEntry hardMenuEntry = new MenuEntry("Hard");
			MenuEntry backMenuEntry = new MenuEntry("Back");
			
            // Hook up menu event handlers.
            easyMenuEntry.Selected += EasyMenuEntrySelected;			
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

		#region Event Handlers
        void EasyMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
			// e.PlayerIndex is passed on so the player who made the choice controls the game.
			LoadingScreen.Load(ScreenManager, true, e.PlayerIndex,
                   new GameplayScreen(Diffuclty.Easy,GameMode.Blitz));
        }
		void MediumMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
			LoadingScreen.Load(ScreenManager, true, e.PlayerIndex,
                   new GameplayScreen(Diffuclty.Medium,GameMode.Blitz));
        }
        
		void HardMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
			LoadingScreen.Load(ScreenManager, true, e.PlayerIndex,
                   new GameplayScreen(Diffuclty.Hard,GameMode.Blitz));
        }
		void BackMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
			// ExitScreen removes only this screen, returning to the one beneath it.
			ExitScreen();
		}
		#endregion
		
        #region Handle Input

        void ConfirmExitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            // Ends the whole game through the Game instance.
            ScreenManager.Game.Exit();
        }

        #endregion
    }
}
