/*
 * Shows six score tables for one game type in a horizontal strip: offline and online for Easy,
 * Medium and Hard, in that order, each 512 pixels wide with a 20-pixel gap, with the first
 * centered on screen. Offline tables take their lists from Global. Online tables start empty with
 * a Downloading message and are filled by a chain of Scoreid.GetScores requests started in
 * HasLoaded, where the success or failure handler for each difficulty starts the request for the
 * next. Left and right input slides every table one slot using tweeners, and isMoving blocks
 * further moves until all tweeners have ended. Tapping the back icon or cancelling loads the main
 * menu.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Graphics;

using NordeRix;
using Helper;
using Scoreoid;
using System.Xml.Linq;
using XNATweener;
using Blobs;
#endregion

namespace GameStateManagement
{
	/// <summary>
	/// The leaderboard, which shows the offline and online high score
	/// tables of one game mode and lets the player swipe between them.
	/// </summary>
	public class LeaderBoardScreen : GameScreen
	{
		/// <summary>
		/// The three online tables, kept so the request callbacks can fill them. They are also in
		/// tables.
		/// </summary>
		private ScoreTable tableEasy;
		private ScoreTable tableMedium;
		private ScoreTable tableHard;
		
		/// <summary>
		/// Scoreid game IDs for the online requests, set per game type in LoadContent.
		/// </summary>
		private int easyID = 1;
		private int mediumID = 1;
		private int hardID = 1;
		private ContentManager content;
		
		/// <summary>
		/// Active slide animations. Update removes each one once it ends.
		/// </summary>
		private List<Tweener> tweenerList = new List<Tweener>();
		
		/// <summary>
		/// Static, so each texture is loaded once and shared by later leaderboard instances.
		/// </summary>
		static Texture2D bg;
		static Texture2D backgroundTexture;
		static Texture2D swipeLeft;
		static Texture2D swipeRight;
		static Texture2D backTexture;
		
		/// <summary>
		/// Back-button hit area in the top-left corner. backTexture is also drawn here.
		/// </summary>
		Rectangle backRect = new Rectangle(0,0,64,64);
		/// <summary>
		/// Tables in swipe order. tableIndex is the position of the one currently centered.
		/// </summary>
		List<ScoreTable> tables = new List<ScoreTable>();
		Rectangle centerFrame;
		int tableIndex = 0;
		bool isMoving = false;
		
		private GameType type = GameType.Arcade;
		public LeaderBoardScreen(GameType type)
		{
			// Only taps and flicks reach HandleInput as gestures.
			EnabledGestures = GestureType.Tap | GestureType.Flick;
			this.type = type;
		}
		
		/// <summary>
		/// Replaces the table's list with one Score per player element that has a score child, in
		/// document order. Players without a score child are skipped.
		/// </summary>
		private void SetOnlineTable(ScoreTable table,string xmlString)
		{
			int diffByte = 0;
			XDocument document = XDocument.Parse(xmlString);
			
  			XElement scores  = document.Element("scores");
			// A response with no scores root throws; PostRequest catches it and raises the fail
			// event, whose handler shows "No scores found!" and goes on with the chain.
			if (scores == null)
				throw new InvalidOperationException("Scoreid was unable to load scores.");
			
			List<Score> tableScores = new List<Score>();
			foreach(XElement player in scores.Elements("player"))
			{
				String username = player.Attribute("username").Value;
				
				XElement s = player.Element("score");
				if(s == null)
					continue;
				
				// A difficulty that fails to parse sets diffByte to 0, and that value is stored in
				// mode.
				int.TryParse(s.Attribute("difficulty").Value,out diffByte);
				
				DateTime? created = null;
				DateTime date = DateTime.MinValue;
				if (DateTime.TryParse(s.Attribute("created").Value, out date))
					created = date;
				
				int scoreValue = 0;
				// A score that fails to parse becomes 0, so the rest of the table still loads.
				int.TryParse(s.Attribute("score").Value,out scoreValue);
				
				Score scoreObj = new Score();
				scoreObj.mode = diffByte;
				scoreObj.name = username;
				// Names longer than Global.nameSizeLimit are cut to that length. With a limit of
				// 10, a 14-character name keeps its first 10 characters.
				if (scoreObj.name.Length>Global.nameSizeLimit)
					scoreObj.name = scoreObj.name.Substring(0,Global.nameSizeLimit);
				scoreObj.score = scoreValue;
				tableScores.Add(scoreObj);
			}
			// Clearing loading stops the dot animation. Resetting error means an empty response
			// shows No scores found! instead of Downloading.
			table.loading = false;
			table.error = "No scores found!";
			table.scores = tableScores;
		}
		
		/// <summary>
		/// Requests run one at a time: easy, then medium, then hard, each started from the previous
		/// one's handler.
		/// </summary>
		private void GetOnlineEasyRequestSuccessful(object sender, PostEventArgs e)
		{
			SetOnlineTable(tableEasy,e.result);
			Scoreid.GetScores(mediumID, GetOnlineMediumRequestSuccessful, GetOnlineMediumRequestFail);
		}
		
		private void GetOnlineEasyRequestFail(object sender, PostEventArgs e)
		{
			// A failed easy request still starts the medium request, so one failure does not leave
			// the later tables stuck on Downloading.
			tableEasy.error = "No scores found!";
			tableEasy.loading = false;
			Scoreid.GetScores(mediumID, GetOnlineMediumRequestSuccessful, GetOnlineMediumRequestFail);
		}
		
		private void GetOnlineMediumRequestSuccessful(object sender, PostEventArgs e)
		{
			SetOnlineTable(tableMedium,e.result);
			Scoreid.GetScores(hardID, GetOnlineHardRequestSuccessful, GetOnlineHardRequestFail);
		}
		
		private void GetOnlineMediumRequestFail(object sender, PostEventArgs e)
		{
			tableMedium.error = "No scores found!";
			tableMedium.loading = false;
			Scoreid.GetScores(hardID, GetOnlineHardRequestSuccessful, GetOnlineHardRequestFail);
		}
		
		private void GetOnlineHardRequestSuccessful(object sender, PostEventArgs e)
		{
			// Last link in the chain; nothing further is requested.
			SetOnlineTable(tableHard,e.result);
		}
		
		private void GetOnlineHardRequestFail(object sender, PostEventArgs e)
		{
			tableHard.error = "No scores found!";
			tableHard.loading = false;
		}
		
		public override void LoadContent()
		{
			// The ContentManager is created once per screen instance and reused on later loads.
			if(content==null)
				content = new ContentManager(ScreenManager.Game.Services, "Content");
			
			if(bg==null)
			bg = content.Load<Texture2D>("UI/Alert_background");
			if (backgroundTexture == null)
			backgroundTexture = content.Load<Texture2D>("background");
			if (swipeLeft == null)
			swipeLeft = content.Load<Texture2D>("UI/Swipe_Left");
			if (swipeRight == null)
			swipeRight = content.Load<Texture2D>("UI/Swipe_Right");
			if (backTexture == null)
			backTexture = content.Load<Texture2D>("UI/back");
			
			// Layout example: with an 800x480 viewport, height is 460, left is (800-512)/2 = 144
			// and top is 10.
			int width = 512;
			int height = ScreenManager.GraphicsDevice.Viewport.Height - 20;
			int left = (ScreenManager.GraphicsDevice.Viewport.Width - width) / 2;
			int top = (ScreenManager.GraphicsDevice.Viewport.Height - height) / 2;
			centerFrame = new Rectangle(left,top,width,height);
			// The title stays Arcade if the type matches none of the branches below.
			String title = "Arcade";
			
			List<Score> EasyScores = new List<Score>();
			List<Score> MediumScores = new List<Score>();
			List<Score> HardScores = new List<Score>();
			// The online lists start empty and are replaced by SetOnlineTable when each download
			// succeeds.
			List<Score> EasyOnlineScores = new List<Score>();
			List<Score> MediumOnlineScores = new List<Score>();
			List<Score> HardOnlineScores = new List<Score>();
			if(type==GameType.Arcade)
			{
				title = "Arcade";
				// The offline tables are given the Global list references themselves, so they show
				// whatever those lists hold at draw time.
				EasyScores = Global.arcadeEasyScores;
				MediumScores = Global.arcadeMediumScores;
				HardScores = Global.arcadeHardScores;
				easyID = Global.ArcadeEasyGameID;
				mediumID = Global.ArcadeMediumGameID;
				hardID = Global.ArcadeHardGameID;
			}
			else if(type==GameType.Survival)
			{
				title = "Survival";
				EasyScores = Global.survivalEasyScores;
				MediumScores = Global.survivalMediumScores;
				HardScores = Global.survivalHardScores;
				easyID = Global.SurvivalEasyGameID;
				mediumID = Global.SurvivalMediumGameID;
				hardID = Global.SurvivalHardGameID;
			}
			else if(type==GameType.Blitz)
			{
				title = "Arcade Time Attack";
				EasyScores = Global.blitzEasyScores;
				MediumScores = Global.blitzMediumScores;
				HardScores = Global.blitzHardScores;
				easyID = Global.BlitzEasyGameID;
				mediumID = Global.BlitzMediumGameID;
				hardID = Global.BlitzHardGameID;
			}
			else if(type==GameType.SurvivalBlitz)
			{
				title = "Survival Time Attack";
				EasyScores = Global.survivalBlitzEasyScores;
				MediumScores = Global.survivalBlitzMediumScores;
				HardScores = Global.survivalBlitzHardScores;
				easyID = Global.SurvivalBlitzEasyGameID;
				mediumID = Global.SurvivalBlitzMediumGameID;
				hardID = Global.SurvivalBlitzHardGameID;
			}
			// Each table's X is the previous table's right edge plus 20. With left at 144, the
			// second table starts at 676 and the third at 1208, so only the first is on screen at
			// first.
			ScoreTable table = new ScoreTable(centerFrame, EasyScores,bg,ScreenManager.Font,title,"Easy (offline)");
			tables.Add(table);
			tableEasy = new ScoreTable(new Rectangle(table.frame.Right+20,top, width, height), EasyOnlineScores,bg,ScreenManager.Font,title,"Easy (Online)");
			// Downloading, with loading set, shows animated dots until a callback clears them.
			tableEasy.error = "Downloading";
			tableEasy.loading = true;
			tables.Add(tableEasy);
			
			table = new ScoreTable(new Rectangle(tableEasy.frame.Right+20,top, width, height), MediumScores,bg,ScreenManager.Font,title,"Medium (Offline)");
			tables.Add(table);
			tableMedium = new ScoreTable(new Rectangle(table.frame.Right+20,top, width, height), MediumOnlineScores,bg,ScreenManager.Font,title,"Medium (Online)");
			tableMedium.error = "Downloading";
			tableMedium.loading = true;
			tables.Add(tableMedium);
			
			table = new ScoreTable(new Rectangle(tableMedium.frame.Right+20,top, width, height), HardScores,bg,ScreenManager.Font,title,"Hard (Offline)");
			tables.Add(table);
			tableHard = new ScoreTable(new Rectangle(table.frame.Right+20,top, width, height), HardOnlineScores,bg,ScreenManager.Font,title,"Hard (Online)");
			tableHard.error = "Downloading";
			tableHard.loading = true;
			tables.Add(tableHard);
		}
		
		public override void HasLoaded()
		{
			base.HasLoaded();
			// Online requests start only after loading has finished, so the tables they fill
			// already exist.
			Scoreid.GetScores(easyID, GetOnlineEasyRequestSuccessful, GetOnlineEasyRequestFail);
		}

		/// <summary>
		/// Advances the table animations.
		/// </summary>
		public override void Update(GameTime gameTime, bool otherScreenHasFocus,
						   bool coveredByOtherScreen)
		{
			// Passes false for coveredByOtherScreen, so the base class treats this screen as
			// uncovered.
			base.Update(gameTime, otherScreenHasFocus, false);


			// Ended tweeners are removed in place. The i-- keeps the next tweener from being
			// skipped after the list shifts down.
			for (int i = 0; i < tweenerList.Count; i++)
			{
				Tweener tweener = tweenerList[i];
				tweener.Update(gameTime);
				if (tweener.HasEnded)
				{
					tweenerList.Remove(tweener);

					i--;
				}
			}
			// Moves are allowed again only once every table's tweener has finished.
			if(tweenerList.Count<=0)
			{
				isMoving = false;
			}

		}

		public override void UnloadContent()
		{
		}
		/// <summary>
		/// Responds to user input, changing the selected entry
		/// </summary>
		public override void HandleInput(InputState input)
		{
			if (input == null)
				throw new ArgumentNullException("input");
			
			bool right = false;
			bool left = false;
			PlayerIndex playerIndex;
            foreach (GestureSample gesture in input.Gestures)
            {
                // The player has swiped their finger to move to the previous or next table.
                if (gesture.GestureType == GestureType.Flick)
                {
					// A positive X delta means the finger moved right, which brings in the
					// previous table.
					if(gesture.Delta.X>0)
						left = true;
					else if(gesture.Delta.X<0)
						right = true;
                }
				
				if(gesture.GestureType == GestureType.Tap)
				{
					// A tap inside the back icon loads the main menu screens through the loading
					// screen.
					if(backRect.Contains((int)gesture.Position.X,(int)gesture.Position.Y))
					{
						LoadingScreen.Load(ScreenManager, true, null,
						           new BackgroundScreen(), new TitleScreen(0.65f), new TouchMainMenuScreen());
					}
				}
            }
			
			if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
			{
				LoadingScreen.Load(ScreenManager, true, null,
						           new BackgroundScreen(), new TitleScreen(0.65f), new TouchMainMenuScreen());
			}
			// Right wins when both directions arrive in one frame. The bounds check keeps
			// tableIndex between 0 and tables.Count-1, so at index 5 a further right does nothing.
			if((input.IsMenuRight(ControllingPlayer) || right) && !isMoving)
			{
				if(tableIndex<tables.Count-1)
				{
					int newIndex = tableIndex +1;
					UpdateTableLocations(newIndex);
				}
			}
			else if((input.IsMenuLeft(ControllingPlayer) || left) && !isMoving)
			{
				if(tableIndex>0)
				{
					int newIndex = tableIndex -1;
					UpdateTableLocations(newIndex);
				}
			}
		}
		/// <summary>
		/// Starts a 0.2-second slide of every table by one slot, toward lower X when moving to a
		/// higher index. With 512-pixel tables, each moves 532 pixels.
		/// </summary>
		void UpdateTableLocations(int index)
		{
			isMoving = true;
			bool moveRight = false;
			if(index>tableIndex)
				moveRight = true;
			
			// tableIndex changes before the slide finishes. isMoving keeps input from starting
			// another move in the meantime.
			tableIndex = index;
			
			for(int i=0;i<tables.Count;i++)
			{
				ScoreTable table = tables[i];
				
				float endX = 0;
				if(moveRight)
					endX = table.frame.X - (table.frame.Width+20);
				else
					endX = table.frame.X + (table.frame.Width+20);
				
				Tweener tweener = new Tweener(table.frame.X, 
				                              endX,
				                              .2f,
				                              Linear.EaseOut);
				// table is declared inside the loop, so each closure moves its own table.
				tweener.PositionChanged += newPos => table.frame.X = (int)newPos;
				tweener.Ended += () => 
				{
					
				};
				tweenerList.Add(tweener);
			}
		}

		/// <summary>
		/// Draws the menu.
		/// </summary>
		public override void Draw(GameTime gameTime)
		{
			// Draws the background, then every table, then the corner icons, so the icons sit on
			// top.
			ScreenManager.GraphicsDevice.Clear(ClearOptions.Target, Color.Black, 0, 0);
			SpriteBatch batch = this.ScreenManager.SpriteBatch;
			
			Viewport screenSize = ScreenManager.GraphicsDevice.Viewport;
			
			Rectangle screenFrame = new Rectangle(0, 0, screenSize.Width, screenSize.Height);

			batch.Begin();


			batch.Draw(backgroundTexture, screenFrame, Color.White);

			// Every table is drawn even when off screen; the viewport clips the parts outside it.
			for (int i = 0; i < tables.Count; i++)
			{
				tables[i].Draw(gameTime,batch);
			}
			
			// The swipe icons are 64-pixel squares in the bottom corners.
			batch.Draw(swipeLeft, new Rectangle(screenFrame.Right-64, screenFrame.Bottom-64,64,64), Color.White);
			batch.Draw(swipeRight, new Rectangle(0, screenFrame.Bottom-64,64,64), Color.White);
			batch.Draw(backTexture, backRect, Color.White);
			
			batch.End();

		}
	}
}
