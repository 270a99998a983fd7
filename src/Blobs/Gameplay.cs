/*
 * Runs one arcade round of a falling-blob puzzle on an 11 by 18 grid, where columns of coloured
 * gems grow down from row 0 on a drop timer and the player on the bottom row fires upward to grab,
 * swap or clear them. LoadContent loads shared static textures, sizes the layout from the viewport
 * and calls NewGame; after that the host calls Update, HandleInput and Draw each frame. Update
 * gates play through CanUpdate, then runs Zap, selection clearing, FindTarget and Fall in that
 * order, so Zap acts on the marks FindTarget left on the previous update. Clearing gems scores
 * points, and reaching nextLevel explodes the board and raises the level. A gem reaching the
 * player's cell ends the round with a tweened menu to tweet the score or quit.
 */
using System;
using System.Collections.Generic;
using XNATweener;
using GameStateManagement;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using NordeRix;
using Twitter;

namespace Blobs
{
	/// <summary>
	/// Round state lives in instance fields, while textures and the font are static and load only
	/// when still null, so later rounds reuse them. Virtual setup, level and drawing methods can be
	/// overridden.
	/// </summary>
	public class Gameplay
	{
		//Gameover menu item ids
		private const int gameOverTwitter = 0;
		/// <summary>
		/// Indexes into the two-entry game-over menu; gameOverMenuItemSelected wraps between these
		/// two values and DrawGameOver highlights the entry whose id matches.
		/// </summary>
		private const int gameOverExit = 1;

		public int GameModeID {
			get{ return gameModeID; }
			set{ gameModeID = value; }
		}

		public GameStateManagement.ScreenManager ScreenManager {
			get{ return screenManager; }
			set{ screenManager = value; }
		}

		public string PlayerName {
			get{ return playerName; }
			set{ playerName = value; }
		}

		public int Score {
			get{ return score; }
			set{ score = value; }
		}

		public bool Quit {
			get{ return quit; }
		}

		public bool GameOver {
			get{ return gameOver; }
			set{ gameOver = value; }
		}

		public bool GameOverOnScreen {
			get{ return gameOverOnScreen; }
			set{ gameOverOnScreen = value; }
		}

		public bool Paused {
			get{ return paused; }
			set{ paused = value; }
		}

		public bool BecomePaused {
			get{ return becomePaused; }
			set{ becomePaused = value; }
		}

		/// <summary>
		/// Starts a 500 ms grace period after resuming; PausedCoolDown counts it down, and while it
		/// runs CanUpdate holds play and HandleInput ignores gameplay presses.
		/// </summary>
		public void WasPaused ()
		{
			pauseTimer = 500f;
		}

		/// <summary>
		/// Highlighted game-over entry; menuSelected latches a held D-pad direction so one press
		/// moves the highlight only once.
		/// </summary>
		private int gameOverMenuItemSelected = 0;
		/// <summary>
		/// Set only after a tweet is actually sent; it stops further tweet prompts and greys out
		/// the tweet button.
		/// </summary>
		private bool tweetSent = false;
		private bool scoreSent = false;
		private bool menuSelected = false;

		//Gem width and height
		private const int gemWidth = 29;
		/// <summary>
		/// Pixel pitch of one grid cell: Draw places cell (x, y) at boardPos plus (x * 29, y * 29),
		/// and every gem is drawn at this size although its sprite frames are 32 by 32.
		/// </summary>
		private const int gemHeight = 29;

		/// <summary>
		/// Row 0 is the top, where new gems enter, and row 17 is the player's row; the cursor rests
		/// there between zaps.
		/// </summary>
		protected const int arraySizeX = 11;
		public int ArraySizeX
		{
			get { return arraySizeX; }
		}
		protected const int arraySizeY = 18;
		public int ArraySizeY
		{
			get { return arraySizeY; }
		}

		public Gem[,] BoardArray
		{
			get { return boardArray; }
		}

		/// <summary>
		/// Milliseconds after a power-up spawns before another may spawn; GameModeSetup overrides
		/// it per difficulty.
		/// </summary>
		private int powerUpCoolDown = 5000;
		protected int gameModeID = 1;
		private string playerName = "";

		/// <summary>
		/// Rows pre-filled when a level starts; LevelFinished sets it to the new level and
		/// SpawnStartBlobs caps it at 6.
		/// </summary>
		protected int startingNum = 1;
		protected int score = 0;
		protected int overKill = 0;
		/// <summary>
		/// Score when the current level began; nextLevel is this plus level * 200, so level 1 needs
		/// 200 points.
		/// </summary>
		protected int staringScore = 0;
		protected int level = 1;
		protected int maxLevel = 15;
		protected int nextLevel = 1;
		/// <summary>
		/// Drop interval bounds in milliseconds; LevelUp shortens dropTime from startingDrop toward
		/// maxDrop and clamps it between them.
		/// </summary>
		protected float startingDrop = 5000;
		protected float maxDrop = 750;
		protected bool levelUp = false;

		/// <summary>
		/// randomGemLimit is how many colours AddRandGem draws from. powerUpChance is a percent
		/// threshold where a roll of 0 up to powerUpChance inclusive succeeds, so 10 gives 11
		/// chances in 100.
		/// </summary>
		protected int randomGemLimit = 4;
		protected int powerUpChance = 10;//10%

		/// <summary>
		/// Active banner tweens; Update advances each one and drops it once it has ended.
		/// </summary>
		protected List<Tweener> tweenerList = new List<Tweener>();

		private Microsoft.Xna.Framework.Vector2 lastDragPos = Microsoft.Xna.Framework.Vector2.Zero;

		//Positions
		private Microsoft.Xna.Framework.Vector2 twitterPos;
		/// <summary>
		/// Top-left corners of the game-over banner and its buttons. CreateGameOverScreen parks
		/// them above the screen, SetGameOver's tween moves them in, and HandleInput hit-tests the
		/// buttons at these same positions.
		/// </summary>
		private Microsoft.Xna.Framework.Vector2 exitPos;
		private Microsoft.Xna.Framework.Vector2 gameOverPos;

		private GameStateManagement.ScreenManager screenManager;

		protected bool quit = false;

		protected bool gameOver = false;
		protected bool gameOverOnScreen = false;
		protected float gameOverCoolDownTime = 2500;//ms (2.5 seconds)
		/// <summary>
		/// After SetGameOver, game-over menu input is ignored until this timer, counted down in
		/// Update, reaches zero.
		/// </summary>
		protected float gameOverCoolDownTimer = 0;

		protected bool paused = false;
		protected float pauseTimer = 0;
		/// <summary>
		/// Set when a tap lands on the pause button; this class only sets it and exposes it through
		/// BecomePaused.
		/// </summary>
		protected bool becomePaused = false;

		/// <summary>
		/// Exploding-gem sprites; Update moves them and removes each one once it passes the bottom
		/// of the viewport or hides, and a level restart waits until the list is empty.
		/// </summary>
		protected List<GemParticle> particleList = new List<GemParticle>();
		/// <summary>
		/// Time accumulated toward the next Fall step; it advances only while not frozen and resets
		/// whenever a step fires or a level starts.
		/// </summary>
		protected TimeSpan dropTimer = TimeSpan.Zero;
		protected float dropTime = 5000;
		/// <summary>
		/// Pre-round countdown in milliseconds: 4000 gives four 1000 ms images, and gameplay and
		/// input wait until it reaches zero. playCountSound flags a whole-second crossing so the
		/// next update plays a sound.
		/// </summary>
		protected float startCountDown = 4000;
		protected bool playCountSound = false;
		/// <summary>
		/// levelupTimer holds play for 5000 ms after a level up and keeps the banner drawn;
		/// levelUpPosY is the banner's tweened top edge, starting above the screen.
		/// </summary>
		protected float levelupTimer = 0;
		protected float levelUpPosY = -256;

		/// <summary>
		/// Limits power-ups to one per cooldown: AddRandGem sets the flag and timer, and Update
		/// clears the flag when the timer runs out while not frozen.
		/// </summary>
		protected bool powerUpSpawned = false;
		protected float powerUpSpawnTimer = 0;

		/// <summary>
		/// zappingDir is -1 while the shot travels up the column and +1 while it comes back;
		/// zapping stays true from the zap press until the cursor is back on row 17.
		/// </summary>
		protected bool zapping = false;
		protected bool swaping = false;
		protected int zappingDir = -1;

		//Frozen
		protected bool frozen = false;
		/// <summary>
		/// Time power-up state: freezeTimer counts 5000 ms down while frozen and the tick interval
		/// shrinks from 1000 ms; Frozen restores both when the freeze ends.
		/// </summary>
		protected float freezeTimer = 5000;
		protected float startingFreezeTimer = 5000;
		protected float tickSoundTimer = 5000;
		protected float tickSoundTimerInterval = 1000;//ms

		/// <summary>
		/// Gem carried at the cursor and the one kept in reserve below the board; a swap press
		/// exchanges them, and either may be null.
		/// </summary>
		protected Gem playerGem = null;
		protected Gem playerSpareGem = null;
		/// <summary>
		/// Number of gems marked by the latest FindSelectedGem or FindAllOfType; RemoveSelectedGems
		/// scores from it.
		/// </summary>
		protected int totalSelected = 0;
		protected GemType selectedGemType;

		/// <summary>
		/// Floating point labels shown after a clear; Draw removes each one once hidden and LevelUp
		/// clears them all.
		/// </summary>
		protected List<FadeOutBox> fadeOutTextBoxes = new List<FadeOutBox> ();

		//Textures
		protected static Texture2D textboxTexture;
		private static Texture2D gameboardTexture;
		private static Texture2D background;
		private static Texture2D cursorTexture;
		private static Texture2D pathTexture;
		protected static Texture2D blobsSpriteSheet;
		protected static Texture2D countDownOne;
		protected static Texture2D countDownTwo;
		protected static Texture2D countDownThree;
		protected static Texture2D countDownGo;
		protected static Texture2D gameOverTexture;
		protected static Texture2D levelUpTexture;
		protected static Texture2D twitterTexture;
		protected static Texture2D exitGameTexture;
		protected static Texture2D pauseBtnTexture;
		/// <summary>
		/// Screen area of the pause button, set in LoadUI to the top-right 64 by 64 corner and
		/// hit-tested by taps in HandleInput.
		/// </summary>
		protected static Rectangle pauseBtnRect;

		/// <summary>
		/// Drawn size of the board texture, also used to center the board and as the board
		/// rectangle a horizontal flick must start outside of.
		/// </summary>
		private int boardTexWidth = 319;
		private int boardTexHeight = 522;

		//Viewport
		protected Microsoft.Xna.Framework.Graphics.Viewport view;

		//Text boxes
		protected Textbox scoreTextbox;
		protected Textbox levelTextbox;
		protected Textbox nextLevelTextbox;
		protected static BitmapFont font;

		//Game Context
		private Game game;

		//Gameboard
		private Vector2 boardPos;
		protected Gem[,] boardArray;

		protected Diffuclty diffuclty;

		protected int cursorX = 0;
		protected int cursorY = 0;
		protected Vector2 cursorPos;

		/// <summary>
		/// One shared generator for every gem spawning roll.
		/// </summary>
		protected static Random rand = new Random ();

		/// <summary>
		/// Stores the game for its graphics device and the difficulty; no content, layout or board
		/// exists until LoadContent runs.
		/// </summary>
		public Gameplay (Game game, Diffuclty diffuclty)
		{
			this.diffuclty = diffuclty;
			this.game = game;

			boardTexWidth = 319;
			boardTexHeight = 522;
		}

		/// <summary>
		/// Allocates an empty board only; score, timers, cursor and held gems are left as they are,
		/// unlike NewGame.
		/// </summary>
		public void Reset ()
		{			
			boardArray = new Gem[arraySizeX, arraySizeY];
		}

		/// <summary>
		/// Lower difficulties drop slower and roll power-ups more often with shorter cooldowns, and
		/// Easy uses three colours; any other difficulty value keeps the field defaults.
		/// </summary>
		protected virtual void GameModeSetup ()
		{
			if (diffuclty == Diffuclty.Easy) {
				powerUpCoolDown = 10000;
				maxLevel = 15;
				startingDrop = 6000;
				maxDrop = 700;
				randomGemLimit = 3;
				powerUpChance = 4;
				gameModeID = (int)Blobs.GameModeID.Arcade_Easy;

			} else if (diffuclty == Diffuclty.Medium) {
				powerUpCoolDown = 11000;
				maxLevel = 15;
				startingDrop = 4000;
				maxDrop = 600;
				randomGemLimit = 4;
				powerUpChance = 3;
				gameModeID = (int)Blobs.GameModeID.Arcade_Medium;
			} else if (diffuclty == Diffuclty.Hard) {
				powerUpCoolDown = 13000;
				maxLevel = 15;
				startingDrop = 3000;
				maxDrop = 500;
				randomGemLimit = 4;
				powerUpChance = 2;
				gameModeID = (int)Blobs.GameModeID.Arcade_Hard;
			}
		}

		/// <summary>
		/// Resets score, level, timers and the board for a fresh round. GameModeSetup runs first
		/// because dropTime is copied from startingDrop; startingNum is not reset, so the prefilled
		/// row count stays at whatever the last level set.
		/// </summary>
		protected virtual void NewGame ()
		{
			GameModeSetup ();

			staringScore = 0;
			boardArray = new Gem[arraySizeX, arraySizeY];
			// Start in column 5 on the bottom row, the only row a zap can begin from.
			cursorX = 5;
			cursorY = arraySizeY - 1;
			lastDragPos = new Vector2 (cursorX, cursorY);
			startCountDown = 4000;
			dropTimer = TimeSpan.Zero;
			dropTime = startingDrop;
			score = 0;
			overKill = 0;
			staringScore = 0;
			level = 1;
			// Level 1 target: 0 + 1 * 100 * 2 = 200 points.
			nextLevel = staringScore + level * 100 * 2;

			levelUp = false;
			gameOver = false;

			paused = false;
			pauseTimer = 0;

			boardArray = new Gem[arraySizeX, arraySizeY];

			SpawnStartBlobs ();
		}

		/// <summary>
		/// Fills rows 0 to startingNum - 1 of every column; each cell is cleared first because
		/// AddGem only places into empty cells.
		/// </summary>
		protected virtual void SpawnStartBlobs ()
		{			
			if (startingNum > 6) {
				startingNum = 6;
			}

			for (int x = 0; x < arraySizeX; x++) {
				for (int y = 0; y < startingNum; y++) {
					boardArray [x, y] = null;
					AddRandGem (x, y);
				}	
			}
		}

		protected virtual void ResetBoard ()
		{

		}

		/// <summary>
		/// Needs view and boardPos, so LoadContent calls it after both are set. The three labels
		/// stack 10 px apart in the margin left of the board: width is boardPos.X - 40 and xPos
		/// centers it, so boardPos.X 80 gives width 40 at x 20.
		/// </summary>
		protected virtual void LoadUI (ContentManager content)
		{
			if (font == null)
				font = new BitmapFont (new Pusab_28 (), "fonts/Pusab_28_0", content);
			
			if (textboxTexture == null)
				textboxTexture = content.Load<Texture2D> ("UI/TextBox");

			if (pauseBtnTexture == null)
				pauseBtnTexture = content.Load<Texture2D> ("UI/pause_btn");
			
			pauseBtnRect = new Rectangle (view.Width - 64, 0, 64, 64);

			int width = (int)boardPos.X - 40;
			int height = 45;
			int xPos = ((int)boardPos.X - width) / 2;
			int yPos = (int)boardPos.Y;

			scoreTextbox = new Textbox (textboxTexture, "Score: " + score, 
				new Rectangle (xPos, yPos, 
					width, height), Color.White, font);

			levelTextbox = new Textbox (textboxTexture, "Level: " + level, 
				new Rectangle (xPos, scoreTextbox.Rect.Bottom + 10, 
					width, height), Color.White, font);

			nextLevelTextbox = new Textbox (textboxTexture, "Next Level: " + nextLevel, 
				new Rectangle (xPos, levelTextbox.Rect.Bottom + 10, 
					width, height), Color.White, font);
		}

		/// <summary>
		/// Loads the shared sprite sheet that AddGem cuts into each gem type's frames; it must run
		/// before any gem is created.
		/// </summary>
		protected virtual void LoadGems (ContentManager content)
		{
			if (blobsSpriteSheet == null)
				blobsSpriteSheet = content.Load<Texture2D> ("Gameplay/Gems/Blobs_Sprite_Sheet");
		}

		/// <summary>
		/// Centers the banner and buttons horizontally and starts them above the top edge so they
		/// stay hidden until SetGameOver tweens them in.
		/// </summary>
		private void CreateGameOverScreen (ContentManager content)
		{	
			if (gameOverTexture == null)
				gameOverTexture = content.Load<Texture2D> ("Gameplay/GameOver");
			
			if (exitGameTexture == null)
				exitGameTexture = content.Load<Texture2D> ("Gameplay/ReturnToMenu");
			if (twitterTexture == null)
				twitterTexture = content.Load<Texture2D> ("Gameplay/Tweet_Score");

			gameOverPos = new Vector2 (view.Width / 2 - gameOverTexture.Width / 2, -500f);

			float acc = gameOverPos.Y + exitGameTexture.Height + 10;
			twitterPos = new Vector2 (view.Width / 2 - twitterTexture.Width / 2, -twitterTexture.Height);
			acc += twitterTexture.Height + 10;
			exitPos = new Vector2 (view.Width / 2 - exitGameTexture.Width / 2, -exitGameTexture.Height);
		}

		protected float levelUpSoundTime = 0;

		/// <summary>
		/// Order matters: textures load first, then the viewport and centered boardPos are read,
		/// LoadUI and CreateGameOverScreen size themselves from those, and NewGame builds the first
		/// board.
		/// </summary>
		public virtual void LoadContent (ContentManager content)
		{
			Helper.SoundPlayer.PlayGameMusic ();

			if (gameboardTexture == null)
				gameboardTexture = content.Load<Texture2D> ("Gameplay/BoardBackground");
			if (cursorTexture == null)
				cursorTexture = content.Load<Texture2D> ("Gameplay/cursor");
			if (pathTexture == null)
				pathTexture = content.Load<Texture2D> ("Gameplay/path");
			if (background == null)
				background = content.Load<Texture2D> ("Gameplay/Background");

			if (countDownOne == null)
				countDownOne = content.Load<Texture2D> ("Gameplay/1");
			if (countDownTwo == null)
				countDownTwo = content.Load<Texture2D> ("Gameplay/2");
			if (countDownThree == null)
				countDownThree = content.Load<Texture2D> ("Gameplay/3");
			if (countDownGo == null)
				countDownGo = content.Load<Texture2D> ("Gameplay/GO");

			if (levelUpTexture == null)
				levelUpTexture = content.Load<Texture2D> ("Gameplay/Level_Up");

			LoadGems (content);

			view = game.GraphicsDevice.Viewport;

			// Centers the board with integer division; a 480-wide viewport gives X = (480 - 319) /
			// 2 = 80.
			boardPos = new Vector2 ((view.Width - boardTexWidth) / 2, (view.Height - boardTexHeight) / 2);

			LoadUI (content);
			CreateGameOverScreen (content);

			NewGame ();
		}

		/// <summary>
		/// Rebuilds the three labels from score, level and nextLevel; DrawUI also calls it every
		/// frame.
		/// </summary>
		protected virtual void UpdateUI ()
		{
			scoreTextbox.Text = "Score: " + score;
			levelTextbox.Text = "Level: " + level;
			nextLevelTextbox.Text = "Next Level: " + nextLevel;
		}

		/// <summary>
		/// Drops the banner in with a bounce tween, holds play for 5000 ms through levelupTimer,
		/// adds a level * 100 bonus and moves to the next level, capped at maxLevel. The next
		/// target counts from the score after the bonus: finishing level 1 at 210 gives 310, so
		/// level 2 needs 310 + 400 = 710.
		/// </summary>
		protected virtual void LevelUp ()
		{
			levelUpPosY = -levelUpTexture.Height;

			Tweener tweener = new Tweener (-levelUpTexture.Height, view.Height / 2 - levelUpTexture.Height / 2, 1.5f, Bounce.EaseOut);
			tweener.PositionChanged += delegate(float newPos) {
				levelUpPosY = newPos;
			};
			tweener.Ended += delegate() {
			};
			tweenerList.Add (tweener);
			levelupTimer = 5000;
			score += level * 100;
			staringScore = score;
			totalSelected = 0;

			level++;

			fadeOutTextBoxes.Clear ();

			if (level > maxLevel) {
				level = maxLevel;
			}

			nextLevel = staringScore + level * 100 * 2;
			UpdateUI ();

			// dropTime falls by level * diff at each level up, so the cuts grow. On Medium, diff
			// is (4000 - 600) / 15 ≈ 226.7, giving about 3546.7 ms at level 2, 2866.7 ms at level
			// 3, 1960 at level 4, 826.7 at level 5, and the 600 ms floor from level 6.
			float diff = (startingDrop - maxDrop) / maxLevel;

			dropTime -= level * diff;

			if (dropTime > startingDrop) {
				dropTime = startingDrop;
			} else if (dropTime < maxDrop) {
				dropTime = maxDrop;
			}

			dropTimer = TimeSpan.Zero;

			tickSoundTimer = 0;
			tickSoundTimerInterval = 1000;

			// End any freeze, put the cursor back on the bottom row, stop a zap in flight and drop
			// the held gem, so the new level starts from a neutral state.
			frozen = false;
			freezeTimer = startingFreezeTimer;

			cursorY = arraySizeY - 1;

			zappingDir = -1;
			zapping = false;
			playerGem = null;
		}

		/// <summary>
		/// Turns every board gem into a falling particle and empties the board, then levels up;
		/// startingNum follows the new level, so LevelUpCoolDown later refills that many rows, at
		/// most 6.
		/// </summary>
		protected virtual void LevelFinished ()
		{
			bool isFirst = true;
			//Blow up all gems
			for (int x = 0; x < ArraySizeX; ++x) {
				for (int y = 0; y < ArraySizeY; ++y) {
					if (BoardArray [x, y] != null) {
						Vector2 pos = new Vector2 (boardPos.X + BoardArray [x, y].Position.X, boardPos.Y + BoardArray [x, y].Position.Y);
						particleList.Add (new GemParticle (BoardArray [x, y].Texture, new Vector2 (0, 5), pos,
							BoardArray [x, y].BlinkRect));
						BoardArray [x, y] = null;

						if (isFirst) {
							isFirst = false;
						}
					}
				}
			}

			LevelUp ();

			startingNum = level;
		}

		/// <summary>
		/// Runs after each clear; any score at or above nextLevel ends the level.
		/// </summary>
		protected virtual void CheckForLevelUp ()
		{
			if (score >= nextLevel) {
				LevelFinished ();
			}
		}

		/// <summary>
		/// Scores the current selection, shows the points at the cursor, then turns every selected
		/// board gem into a particle and empties its cell. Points are added before removal even
		/// when nothing is selected. Returns whether any gem was removed, which the bomb branch of
		/// Zap uses to decide between clearing and swapping.
		/// </summary>
		protected virtual bool RemoveSelectedGems ()
		{
			//Calculate score
			int calScore = totalSelected * (totalSelected - 1);

			//If bomb, make the multipier half
			if (playerGem.GemType == GemType.Bomb) {
				// Bomb scoring halves with integer division: 6 marked gives 6 * (3 - 1) = 12
				// instead of 6 * 5 = 30, and 2 or 3 marked give 0.
				calScore = totalSelected * (totalSelected / 2 - 1);
			}

			// One bomb-marked gem gives 1 * (0 - 1) = -1, raised to 1; zero marked stays at zero.
			if (calScore < 0)
				calScore = 1;

			score += calScore;

			// cursorPos is computed in Draw, so the label appears where the cursor was last drawn.
			fadeOutTextBoxes.Add (new FadeOutBox (null, "+" + calScore, 
				new Rectangle ((int)cursorPos.X, (int)cursorPos.Y, 32, 64), Color.Yellow, font, 1500f));

			UpdateUI ();


			bool isFirst = true;
			bool didSmth = false;

			//Remove gems
			for (int xx = 0; xx < ArraySizeX; ++xx) {
				for (int yy = 0; yy < ArraySizeY; ++yy) {
					if (BoardArray [xx, yy] != null && BoardArray [xx, yy].Selected) {
						Vector2 pos = new Vector2 (boardPos.X + BoardArray [xx, yy].Position.X, boardPos.Y + BoardArray [xx, yy].Position.Y);

						particleList.Add (new GemParticle (BoardArray [xx, yy].Texture, new Vector2 (0, 5), pos,
							BoardArray [xx, yy].BlinkRect));
						BoardArray [xx, yy] = null;

						didSmth = true;

						if (isFirst) {
							isFirst = false;
						}
					}
				}
			}

			CheckForLevelUp ();

			return didSmth;
		}

		/// <summary>
		/// Moves the shot one row per update along zappingDir while a zap is in flight or the
		/// cursor is above row 17. On the way up, the first occupied cell reverses the shot and
		/// resolves it by the held gem: Time freezes the board, Bomb clears what FindAllOfType
		/// marked, a matching colour clears the group FindSelectedGem marked, and anything else
		/// trades places with the hit gem. Passing the top reverses the shot, and arriving back on
		/// row 17 ends the zap.
		/// </summary>
		protected void Zap ()
		{
			if (zapping || cursorY < ArraySizeY - 1) {
				cursorY += zappingDir;

				if (cursorY >= ArraySizeY) {
					cursorY = ArraySizeY - 1;
				}

				// The held gem follows the cursor cell, so its grid position is current if it gets
				// placed on the board.
				if (playerGem != null) {
					playerGem.ArrayX = cursorX;
					playerGem.ArrayY = cursorY;
				}

				//Check if collided with gem
				if (cursorY >= 0 && cursorY < ArraySizeY) {
					//If has collided
					if (BoardArray [cursorX, cursorY] != null && zappingDir < 0) {
						// Reversed first so every outcome below sends the cursor back down.
						zappingDir *= -1;

						//Check to see if time powerup
						if (playerGem != null && playerGem.GemType == GemType.Time) {
							Helper.SoundPlayer.PlaySuccessSound ();

							frozen = true;

							particleList.Add (new GemParticle (playerGem.Texture, new Vector2 (0, 5),
								playerGem.Position + boardPos, playerGem.TextureRect));

							playerGem = null;
						} else
						//Check to see if bomb powerup
						if (playerGem != null && playerGem.GemType == GemType.Bomb) {
							Helper.SoundPlayer.PlaySuccessSound ();

							if (RemoveSelectedGems ()) {
								if (playerGem != null) {
									particleList.Add (new GemParticle (playerGem.Texture, new Vector2 (0, 5), playerGem.Position + boardPos,
										playerGem.TextureRect));
									playerGem = null;
								}
							} else {
								//Swap
								Gem tempGem = BoardArray [cursorX, cursorY];
								// Nothing was marked, so the bomb goes into the hit cell and the
								// hit gem is carried instead.
								BoardArray [cursorX, cursorY] = playerGem;
								playerGem = tempGem;
							}

						} else
						//Check to see if just a regular gem, and a regular gem has been hit
						if (playerGem == null || playerGem.GemType != BoardArray [cursorX, cursorY].GemType) {
							//Swap
							Gem tempGem = BoardArray [cursorX, cursorY];
							// With no held gem this grabs the hit gem and leaves the cell empty;
							// otherwise the two gems trade places.
							BoardArray [cursorX, cursorY] = playerGem;
							playerGem = tempGem;

						} else if (playerGem.GemType == BoardArray [cursorX, cursorY].GemType ||
						           playerGem.GemType == GemType.Bomb) {
							Helper.SoundPlayer.PlaySuccessSound ();

							// The matching held gem goes into the cell below the hit gem. It still
							// carries the Selected flag FindSelectedGem gave it on the previous
							// update, so RemoveSelectedGems clears it along with the group.
							BoardArray [cursorX, cursorY + 1] = playerGem;
							RemoveSelectedGems ();
							playerGem = null;
						}
					} else if (zappingDir > 0 && cursorY >= ArraySizeY - 1) {
						zappingDir *= -1;
						zapping = false;
					}
				} else {
					// Stepped past the top edge to row -1 without hitting anything; reverse, and
					// the clamp below puts the cursor on row 0.
					zappingDir *= -1;
				}
			}

			if (cursorY < 0) {
				cursorY = 0;
			} else if (cursorY >= ArraySizeY) {
				cursorY = ArraySizeY - 1;
				zapping = false;
			}
		}

		/// <summary>
		/// Scans the cursor column from the bottom for the first gem, the one a zap would hit, and
		/// marks what the held gem would clear there: every gem of that type for a bomb, or the
		/// connected group for a matching colour. With no held gem or a different colour nothing is
		/// marked. Update calls it right after UpdateGems, so the marks last only until the next
		/// update's Zap has used them.
		/// </summary>
		protected void FindTarget ()
		{
			for (int y = ArraySizeY - 1; y >= 0; --y) {

				if (y >= 0 && y < ArraySizeY) {
					if (BoardArray [cursorX, y] != null) {
						//Check to see if gem is bomb type
						if (playerGem != null && playerGem.GemType == GemType.Bomb) {
							FindAllOfType (cursorX, y);
							return;
						}
						//Check to see if player has a gem and see if its the same as the board
						else if (playerGem != null && playerGem.GemType == BoardArray [cursorX, y].GemType) {
							BoardArray [cursorX, y + 1] = playerGem; //Place current player gem on top of board gem
							FindSelectedGem (cursorX, y + 1); //Select min amount
							BoardArray [cursorX, y + 1] = null; //Remove player gem
							return;
						} else if (playerGem != null && playerGem.GemType != BoardArray [cursorX, y].GemType) {
							return;  //Exit since player has a gem that doesnt match hit target
						}
					}
				} 
			}
		}

		/// <summary>
		/// Marks every board gem of the hit gem's type; a hit Bomb or Time gem marks nothing and
		/// leaves totalSelected at 0.
		/// </summary>
		protected void FindAllOfType (int xPos, int yPos)
		{
			totalSelected = 0;
			GemType type = BoardArray [xPos, yPos].GemType;
			for (int x = 0; x < ArraySizeX; ++x) {
				for (int y = 0; y < ArraySizeY; ++y) {
					if (BoardArray [x, y] != null) {
						if (BoardArray [x, y].GemType == type &&
						    type != GemType.Bomb && type != GemType.Time) {
							BoardArray [x, y].Shake = true;
							BoardArray [x, y].Selected = true;
							totalSelected++;
						}
					}
				}
			}
		}

		/// <summary>
		/// Flood-fills from (xPos, yPos) through neighbours of the held gem's type. A group of one
		/// is unmarked again, so a clear needs at least two gems; the temporarily placed held gem
		/// plus the matching hit gem already makes two.
		/// </summary>
		protected void FindSelectedGem (int xPos, int yPos)
		{
			//Reset all squares
			totalSelected = 0;
			for (int x = 0; x < ArraySizeX; ++x) {
				for (int y = 0; y < ArraySizeY; ++y) {
					if (BoardArray [x, y] != null) {
						BoardArray [x, y].Selected = false;
						BoardArray [xPos, yPos].Shake = false;
					}
				}
			}

			//Select initial square
			if (BoardArray [xPos, yPos] != null) {
				++totalSelected;
				BoardArray [xPos, yPos].Selected = true;
				BoardArray [xPos, yPos].Shake = true;
				selectedGemType = playerGem.GemType;
				SelectSurrounding (selectedGemType, xPos, yPos); //Find surroudning gems of same type

				if (totalSelected == 1) {
					selectedGemType = GemType.None;
					BoardArray [xPos, yPos].Selected = false;
					BoardArray [xPos, yPos].Shake = false;
				}
			}
		}

		/// <summary>
		/// Visits the four orthogonal neighbours that lie inside the grid; together with
		/// MatchColour this is a recursive depth-first fill, and the Selected flag stops a cell
		/// being counted twice.
		/// </summary>
		protected void SelectSurrounding (GemType type, int x, int y)
		{
			if (x < ArraySizeX - 1) MatchColour (type, x + 1, y);
			if (x > 0) MatchColour (type, x - 1, y);
			if (y < ArraySizeY - 1) MatchColour (type, x, y + 1);
			if (y > 0) MatchColour (type, x, y - 1);
		}

		/// <summary>
		/// Counts and marks an unmarked neighbour of the same type, then continues from it; Bomb
		/// and Time types never spread.
		/// </summary>
		protected void MatchColour (GemType type, int x, int y)
		{
			if (BoardArray [x, y] != null && BoardArray [x, y].Selected == false) {
				if (BoardArray [x, y].GemType == type &&
				    type != GemType.Bomb && type != GemType.Time) {
					++totalSelected;
					BoardArray [x, y].Selected = true;
					BoardArray [x, y].Shake = true;
					SelectSurrounding (type, x, y);
				}
			}
		}

		/// <summary>
		/// Runs one drop step once dropTimer passes dropTime, but only while no zap is in flight
		/// and the cursor is on row 17. A column moves down one row only if its gems form an
		/// unbroken run from row 0, scanned bottom-up so each gem moves once, and a new random gem
		/// then fills row 0. Example: gems in rows 0 to 2 move to rows 1 to 3 and a new gem appears
		/// in row 0.
		/// </summary>
		protected void Fall ()
		{
			if (dropTimer > TimeSpan.FromMilliseconds (dropTime) && !zapping && cursorY >= ArraySizeY - 1) {

				dropTimer = TimeSpan.Zero;

				for (int x = 0; x < ArraySizeX; ++x) {
					for (int y = ArraySizeY - 1; y >= 0; --y) {
						if (y - 1 >= 0) {
							if (BoardArray [x, y - 1] != null) {
								if (BoardArray [x, y] == null) {

									// allEmpty stays true only when every cell from y - 1 up to
									// row 0 holds a gem; a gap anywhere above stops this gem from
									// moving.
									bool allEmpty = true;
									for (int yy = y - 1; yy >= 0; --yy) {
										if (BoardArray [x, yy] == null) {
											allEmpty = false;
											break;
										}
									}

									if (allEmpty) {
										BoardArray [x, y - 1].Drop = false;
										BoardArray [x, y] = BoardArray [x, y - 1];
										BoardArray [x, y].ArrayX = x;
										BoardArray [x, y].ArrayY = y;
										BoardArray [x, y - 1] = null;	
										//Check game over
										if (x == cursorX && y == arraySizeY - 1 &&
										    cursorY == arraySizeY - 1) {
											// A gem entering the bottom row in the player's column
											// while the player is there ends the round.
											SetGameOver ();
										}
									}
								}
							}	
						}
					}
					// Fills row 0 only if the shift emptied it; AddGem leaves an occupied cell,
					// such as the top of a full column, unchanged.
					AddRandGem (x, 0);
				}
			}
		}

		/// <summary>
		/// Saves the score as this difficulty's high score only when it beats the stored one, then
		/// persists it through Helper.Global.SaveData.
		/// </summary>
		protected virtual void SaveData ()
		{
			if (diffuclty == Diffuclty.Easy) {
				if (score > Helper.Global.ArcadeEasyHighScore) {
					Helper.Global.ArcadeEasyHighScore = score;
					Helper.Global.SaveData ();
				}
			} else if (diffuclty == Diffuclty.Medium) {
				if (score > Helper.Global.ArcadeMediumHighScore) {
					Helper.Global.ArcadeMediumHighScore = score;
					Helper.Global.SaveData ();
				}
			} else if (diffuclty == Diffuclty.Hard) {
				if (score > Helper.Global.ArcadeHardHighScore) {
					Helper.Global.ArcadeHardHighScore = score;
					Helper.Global.SaveData ();
				}
			}
		}

		/// <summary>
		/// Starts a bounce tween that drops the game-over banner from above the screen to just
		/// above center, starts the 2500 ms menu-input cooldown and saves the high score.
		/// gameOverOnScreen becomes true only when the tween ends.
		/// </summary>
		protected void SetGameOver ()
		{
			Tweener tweener = new Tweener (-gameOverTexture.Height, view.Height / 2 - gameOverTexture.Height, 1.5f, Bounce.EaseOut);
			tweener.PositionChanged += delegate(float newPos) {
				// Each tween step restacks the buttons under the banner: the tweet button sits the
				// exit texture's height plus 10 px below it, and the exit button another tweet
				// height plus 10 px lower.
				gameOverPos.Y = newPos;

				float acc = gameOverPos.Y + exitGameTexture.Height + 10;
				twitterPos = new Vector2 (view.Width / 2 - twitterTexture.Width / 2, acc);
				acc += twitterTexture.Height + 10;
				exitPos = new Vector2 (view.Width / 2 - exitGameTexture.Width / 2, acc);
			};
			tweener.Ended += delegate() {
				gameOverOnScreen = true;
			};
			tweenerList.Add (tweener);

			gameOver = true;
			gameOverCoolDownTimer = gameOverCoolDownTime;

			SaveData ();
		}

		/// <summary>
		/// Subtracts elapsed time and detects each whole-second boundary by comparing the integer
		/// seconds before with the seconds after. The sound plays on the following update: 3010 to
		/// 2994 ms crosses from 3 to 2.994, and the next update plays the count sound, or the go
		/// sound once at or below 1000 ms.
		/// </summary>
		protected void UpdateStartCountDown (GameTime gameTime)
		{
			if (startCountDown > 0) {
				int prevCount = (int)(startCountDown / 1000);
				startCountDown -= (float)gameTime.ElapsedGameTime.TotalMilliseconds;

				if (playCountSound) {
					if (startCountDown <= 1000) {
						Helper.SoundPlayer.PlayGoSound ();
					} else {
						Helper.SoundPlayer.PlayCountSound ();
					}
					playCountSound = false;
				}

				if (startCountDown / 1000 < prevCount) {
					playCountSound = true;
				}
			}
		}

		/// <summary>
		/// True while the countdown is still running; it changes nothing, since
		/// UpdateStartCountDown does the subtracting.
		/// </summary>
		protected bool StartCountDown (GameTime gameTime)
		{ 
			if (startCountDown > 0) {
				return true;
			}

			return false;
		}

		/// <summary>
		/// Advances shared gem animation, then clears every board gem's Selected and Shake flags so
		/// FindTarget, called right after in Update, rebuilds the marks from the current cursor
		/// column.
		/// </summary>
		protected void UpdateGems (GameTime gameTime)
		{
			Gem.UpdateStatic (gameTime);

			for (int i = 0; i < arraySizeX; ++i) {
				for (int j = 0; j < arraySizeY; ++j) {
					if (boardArray [i, j] != null) {
						boardArray [i, j].Shake = false;
						boardArray [i, j].Selected = false;
					}
				}
			}
		}

		/// <summary>
		/// Counts the post-pause grace period down; returns true while time remains and false on
		/// the update it runs out.
		/// </summary>
		public bool PausedCoolDown (GameTime gameTime)
		{
			if (pauseTimer > 0) {
				pauseTimer -= (float)gameTime.ElapsedGameTime.TotalMilliseconds;
				if (pauseTimer <= 0) {
					pauseTimer = 0;
				} else {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Counts the level-up hold down; once it has run out and every particle is gone, it
		/// refills the board for the new level and returns false.
		/// </summary>
		public bool LevelUpCoolDown (GameTime gameTime)
		{
			if (levelupTimer > 0) {
				levelupTimer -= (float)gameTime.ElapsedGameTime.TotalMilliseconds;

				if (levelupTimer <= 0 && particleList.Count <= 0) {
					levelupTimer = 0;
					SpawnStartBlobs ();
					//Restart board
				} else {
					// Held above zero while particles fall, so the next call checks again.
					levelupTimer = Math.Max (levelupTimer, 1);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// The || short-circuits, so a later timer counts down only when the earlier checks pass:
		/// the pause grace does not run during the countdown, and the level-up hold does not run
		/// during the pause grace or after game over.
		/// </summary>
		protected bool CanUpdate (GameTime gameTime)
		{
			if (gameOver ||
			    StartCountDown (gameTime) ||
			    PausedCoolDown (gameTime) ||
				LevelUpCoolDown (gameTime)) {
				return false;
			}

			return true;
		}

		/// <summary>
		/// Update order: tweens, countdown, the gated game step, then particles and the game-over
		/// cooldown, which keep running while play is held. While frozen, the drop timer and
		/// power-up cooldown stop, so no gems fall, but zapping and targeting go on.
		/// </summary>
		public virtual void Update (GameTime gameTime)
		{
			for (int i = 0; i < tweenerList.Count; ++i) {
				var tween = tweenerList [i];
				tween.Update (gameTime);

				if (tween.HasEnded) {
					// Removing shifts later tweens left, so the index steps back to visit the one
					// now at i.
					tweenerList.Remove (tween);
					--i;
				}
			}

			UpdateStartCountDown (gameTime);

			if (CanUpdate (gameTime)) {
				//Update the player
				if (!frozen) {
					//PowerUpCoolDown
					if (powerUpSpawnTimer > 0) {
						powerUpSpawnTimer -= (float)gameTime.ElapsedGameTime.TotalMilliseconds;
						if (powerUpSpawnTimer <= 0) {
							powerUpSpawned = false;
						}
					}

					dropTimer += gameTime.ElapsedGameTime;
					Zap ();

					UpdateGems (gameTime);
					FindTarget ();

					if (levelupTimer <= 0) {
						Fall ();
					}
				}
				//Frozen
				else {
					Zap ();

					UpdateGems (gameTime);
					FindTarget ();

					Frozen (gameTime);
				}
			}

			// Particles keep moving during every hold, which is what lets LevelUpCoolDown wait for
			// them to clear.
			for (int i = 0; i < particleList.Count; ++i) {
				particleList [i].Update (gameTime);
				if (particleList [i].Position.Y >= view.Height ||
				    particleList [i].IsHidden) {
					particleList.RemoveAt (i);
					--i;
				}
			}

			//Update the game over timer cooldown
			if (gameOver) {
				gameOverCoolDownTimer -= (float)gameTime.ElapsedGameTime.TotalMilliseconds;
				if (gameOverCoolDownTimer < 0) {
					gameOverCoolDownTimer = 0;
				}
			}
		}

		/// <summary>
		/// Plays a tick whose interval shortens by 50 ms after each tick, down to 150 ms, so ticks
		/// speed up as the freeze goes on: 1000, 950, 900 ms and so on. After 5000 ms of frozen
		/// updates it resets both timers and unfreezes.
		/// </summary>
		protected void Frozen (GameTime gameTime)
		{
			tickSoundTimer += (float)gameTime.ElapsedGameTime.TotalMilliseconds;

			if (tickSoundTimer >= tickSoundTimerInterval) {
				tickSoundTimer = 0;
				Helper.SoundPlayer.PlayTickSound ();
				//Start subtracting the time to make it tick more frequently
				tickSoundTimerInterval -= 50;
				if (tickSoundTimerInterval < 150) {
					tickSoundTimerInterval = 150;
				}
			}

			freezeTimer -= (float)gameTime.ElapsedGameTime.TotalMilliseconds;

			if (freezeTimer <= 0) {
				
				tickSoundTimer = 0;
				tickSoundTimerInterval = 1000;

				frozen = false;
				freezeTimer = startingFreezeTimer;
			}
		}

		/// <summary>
		/// Turns taps and flicks into the same presses the virtual gamepad gives, then applies
		/// them. Gameplay presses count only when no countdown, pause grace, level-up hold or game
		/// over is active; otherwise, once the game-over cooldown has run out, the menu is handled.
		/// </summary>
		public void HandleInput (GamePadState gamePadState, InputState input)
		{
			bool swapPress = false;
			bool zapPress = false;
			bool rightPress = false;
			bool leftPress = false;
			bool issueTouch = false;

			Point dragLoc = new Point (0, 0);

			//Check screen press//
			foreach (GestureSample gesture in input.Gestures) {				
				if (gesture.GestureType == GestureType.Tap) {
					issueTouch = true;

					if (!paused) {

						dragLoc = new Point ((int)gesture.Position.X, (int)gesture.Position.Y);

						//Check touch pause button
						Rectangle touchInputRect = new Rectangle ((int)gesture.Position.X, (int)gesture.Position.Y, 32, 32);
						// The tap is tested as a 32 by 32 box at the tap point, so taps that only
						// overlap the button's edge still count.
						if (pauseBtnRect.Intersects (touchInputRect)) {
							becomePaused = true;
						}
					}
				} else if (gesture.GestureType == GestureType.Flick) { //Check for release
					bool processInput = true;

					gesture.Delta.Normalize ();
					Vector2 dragValue = gesture.Delta;

					//Need to normalize due to the nature of negative vectors
					if (gesture.Delta.X < 0)
						dragValue.X *= -1;

					if (gesture.Delta.Y < 0)
						dragValue.Y *= -1;

					// dragValue holds the absolute components; a flick wider than tall counts as
					// horizontal and goes to the else branch.
					if (dragValue.X > dragValue.Y) {
						processInput = false;
					}

					if (processInput) {
						// Screen Y grows downward, so a downward flick swaps and an upward one
						// zaps.
						if (gesture.Delta.Y > 0) {
							swapPress = true;
						} else if (gesture.Delta.Y < 0) {
							zapPress = true;
						}
					} else {
						Rectangle boardRect = new Rectangle ((int)boardPos.X, (int)boardPos.Y, boardTexWidth, boardTexHeight);
						dragLoc = new Point ((int)gesture.Position.X, (int)gesture.Position.Y);

						// Horizontal flicks that start over the board are ignored.
						if (!(boardRect.Contains (dragLoc))) {
							if (gesture.Delta.X > 0) {
								rightPress = true;
							} else if (gesture.Delta.X < 0) {
								leftPress = true;
							}
						}
					}
				} else if (gesture.GestureType == GestureType.HorizontalDrag) {
				}
			}

			if (startCountDown <= 0 && pauseTimer <= 0 && !gameOver && levelupTimer <= 0) {
				if (VirtualGamepad.LeftNewPress (gamePadState) || leftPress) {
					// Steps left, wrapping from column 0 to 10, and keeps stepping past columns
					// whose bottom cell is occupied, since the cursor lives on that row; after a
					// full lap it stops back on its start column. From column 0 with column 10
					// blocked, the cursor lands on 9.
					int oldCursorX = cursorX;
					--cursorX;
					if (cursorX < 0) {
						cursorX = arraySizeX - 1;
					}
					//If the screen hits a blob, find next open slot
					Gem hitGem = boardArray [cursorX, ArraySizeY - 1];
					while (hitGem != null) {
						--cursorX;

						if (cursorX < 0) {
							cursorX = arraySizeX - 1;
						}

						//Check to see if we hit max
						if (cursorX == oldCursorX) {
							break;
						}

						hitGem = boardArray [cursorX, ArraySizeY - 1];
					}
				}
				if (VirtualGamepad.RightNewPress (gamePadState) || rightPress) {
					// Mirror of the left move, wrapping from column 10 to 0.
					int oldCursorX = cursorX;
					++cursorX;
					if (cursorX >= arraySizeX) {
						cursorX = 0;
					}
					//If the screen hits a blob, find next open slot
					Gem hitGem = boardArray [cursorX, ArraySizeY - 1];
					while (hitGem != null) {
						++cursorX;

						if (cursorX >= arraySizeX) {
							cursorX = 0;
						}

						//Check tot see if we hit max
						if (cursorX == oldCursorX) {
							break;
						}

						hitGem = boardArray [cursorX, ArraySizeY - 1];
					}
				}
				if (VirtualGamepad.ZapNewPress (gamePadState) || zapPress) {
					//Zap
					if (zapping == false && cursorY == arraySizeY - 1) {
						// A zap starts only from the bottom row and never while one is in flight.
						Helper.SoundPlayer.PlayZapSound ();
						zapping = true;
					}
				} else if (VirtualGamepad.SwapNewPress (gamePadState) || swapPress) {
					// Swapping is blocked mid-zap so the gem being fired cannot change before it
					// lands.
					if (zapping == false) {
						Helper.SoundPlayer.PlaySwapSound ();
						//Swap 
						Gem tempGem = playerSpareGem;
						playerSpareGem = playerGem;
						playerGem = tempGem;
					}
				}
			}
			//Check for game over action
			else if (gameOver && gameOverCoolDownTimer <= 0) {

				// With a positive score the menu has tweet and exit entries; with zero score only
				// exit is shown, and any zap press or tap quits.
				if (score > 0) {
					if (gamePadState.DPad.Up == ButtonState.Pressed) {
						// menuSelected latches while a D-pad direction is held and releases when
						// neither is pressed, so holding a direction moves the highlight once.
						if (menuSelected == false) {
							Helper.SoundPlayer.PlayMenuClickSound ();
							menuSelected = true;
							--gameOverMenuItemSelected;
						}

					} else if (gamePadState.DPad.Down == ButtonState.Pressed) {
						if (menuSelected == false) {
							Helper.SoundPlayer.PlayMenuClickSound ();
							menuSelected = true;
							++gameOverMenuItemSelected;
						}
					} else {
						menuSelected = false;
					}

					// Wraps the highlight between the two entries.
					if (gameOverMenuItemSelected > 1)
						gameOverMenuItemSelected = 0;
					else if (gameOverMenuItemSelected < 0)
						gameOverMenuItemSelected = 1;

					if (VirtualGamepad.ZapNewPress (gamePadState)) {

						Helper.SoundPlayer.PlayMenuClickSound ();

						//Always quit
						if (gameOverMenuItemSelected == gameOverExit)
							quit = true;
						else if (gameOverMenuItemSelected == gameOverTwitter)
							TweetScore ();
					}

					// Tap targets use the button positions the game-over tween last set, matching
					// where DrawGameOver draws them.
					if (issueTouch) {
						Rectangle twitterRect = new Rectangle ((int)twitterPos.X, (int)twitterPos.Y, twitterTexture.Width, twitterTexture.Height);
						Rectangle exitRect = new Rectangle ((int)exitPos.X, (int)exitPos.Y, exitGameTexture.Width, exitGameTexture.Height);

						if (exitRect.Contains (dragLoc)) {
							Helper.SoundPlayer.PlayMenuClickSound ();
							gameOverMenuItemSelected = gameOverExit;
							quit = true;
						} else if (twitterRect.Contains (dragLoc)) {
							Helper.SoundPlayer.PlayMenuClickSound ();
							gameOverMenuItemSelected = gameOverTwitter;
							TweetScore ();
						}
					}
				} else {
					if (VirtualGamepad.ZapNewPress (gamePadState) || issueTouch) {
						Helper.SoundPlayer.PlayMenuClickSound ();
						quit = true;
					}
				}
			}
		}

		/// <summary>
		/// Asks for confirmation only until a tweet has been sent. On acceptance it tweets the
		/// score with a label for GameModeID if the user is logged in; otherwise it starts
		/// authorization and sends nothing, so the player must choose tweet again afterwards.
		/// </summary>
		private void TweetScore ()
		{
			if (tweetSent == false) {
				var question = new AlertScreen ("Tweet score?");
				question.Accepted += delegate (object sender, PlayerIndexEventArgs e) {
					if (TwitterController.Controller.IsLoggedIn ()) {
						// An id matching none of the cases leaves the label empty.
						String modeString = "";
						if (GameModeID == (int)Blobs.GameModeID.Arcade_Easy) {
							modeString = "Arcade (Easy)";
						} else if (GameModeID == (int)Blobs.GameModeID.Arcade_Medium) {
							modeString = "Arcade (Medium)";
						} else if (GameModeID == (int)Blobs.GameModeID.Arcade_Hard) {
							modeString = "Arcade (Hard)";
						} else if (GameModeID == (int)Blobs.GameModeID.Survival_Easy) {
							modeString = "Survival (Easy)";
						} else if (GameModeID == (int)Blobs.GameModeID.Survival_Medium) {
							modeString = "Survival (Medium)";
						} else if (GameModeID == (int)Blobs.GameModeID.Survival_Hard) {
							modeString = "Survival (Hard)";
						} else if (GameModeID == (int)Blobs.GameModeID.Blitz_Easy) {
							modeString = "Arcade Time Attack (Easy)";
						} else if (GameModeID == (int)Blobs.GameModeID.Blitz_Medium) {
							modeString = "Arcade Time Attack (Medium)";
						} else if (GameModeID == (int)Blobs.GameModeID.Blitz_Hard) {
							modeString = "Arcade Time Attack (Hard)";
						} else if (GameModeID == (int)Blobs.GameModeID.Blitz_Survival_Easy) {
							modeString = "Survival Time Attack (Easy)";
						} else if (GameModeID == (int)Blobs.GameModeID.Blitz_Survival_Medium) {
							modeString = "Survival Time Attack (Medium)";
						} else if (GameModeID == (int)Blobs.GameModeID.Blitz_Survival_Hard) {
							modeString = "Survival Time Attack (Hard)";
						}
						
						TwitterController.Controller.SendTweet ("I got a score of " + Score + " in #BlinkinBlobs " + modeString);
						tweetSent = true;
					} else {
						TwitterController.Controller.RunAuthorization (true, true, true);
					}
				};
				question.AcceptText = "Yes";
				question.CancelText = "No";

				ScreenManager.AddScreen (question, null);
			}
		}

		/// <summary>
		/// Draws back to front: background, board, gems greyed while frozen or after game over, the
		/// cursor column path, held and spare gems, cursor, particles, UI, countdown, point labels,
		/// then the game-over and level-up banners on top. It also sets cursorPos, which
		/// RemoveSelectedGems reads for its label position.
		/// </summary>
		public void Draw (GameTime gameTime, SpriteBatch spritebatch)
		{
			spritebatch.Draw (background, new Rectangle (0, 0, view.Width, view.Height), Color.White);
			spritebatch.Draw (gameboardTexture, new Rectangle ((int)boardPos.X, (int)boardPos.Y, boardTexWidth, boardTexHeight), Color.White);

			foreach (Gem gem in boardArray) {
				if (gem != null) {
					Color color = Color.White;
					if (frozen || gameOver) {
						color = Color.Gray;
					}
					gem.Draw (gameTime, spritebatch, boardPos, color);
				}
			}

			//Draw the current cursor path
			cursorPos = new Vector2 (cursorX * gemWidth + boardPos.X, cursorY * gemHeight + boardPos.Y);
			// The path strip spans the full board height in the cursor's column.
			spritebatch.Draw (pathTexture, new Rectangle ((int)cursorPos.X, (int)boardPos.Y, gemWidth, boardTexHeight), Color.White);

			//Draw current cursor
			if (playerGem != null) {
				// Shake is switched on just for this draw, so the held gem always jitters without
				// leaving the flag set.
				playerGem.Shake = true;
				playerGem.Position = cursorPos;
				playerGem.Draw (gameTime, spritebatch, Vector2.Zero, Color.White);
				playerGem.Shake = false;
			}

			if (playerSpareGem != null) {
				// The spare gem sits just below the board in the cursor's column.
				playerSpareGem.Position = new Vector2 (cursorPos.X, (int)boardPos.Y + boardTexHeight);
				playerSpareGem.Shake = false;
				playerSpareGem.Draw (gameTime, spritebatch, Vector2.Zero, Color.White);
			}

			spritebatch.Draw (cursorTexture, new Rectangle ((int)cursorPos.X, (int)cursorPos.Y, gemWidth, gemHeight), Color.White);

			for (int i = 0; i < particleList.Count; ++i) {
				particleList [i].Draw (spritebatch);
			}
			DrawUI (gameTime, spritebatch);
			DrawCountDown (spritebatch);

			for (int i = 0; i < fadeOutTextBoxes.Count; ++i) {
				fadeOutTextBoxes [i].Draw (gameTime, spritebatch);
				// Point labels are removed here in Draw, not in Update, once they report hidden.
				if (fadeOutTextBoxes [i].IsHidden) {
					fadeOutTextBoxes.RemoveAt (i);
					--i;
				}
			}

			//Game over
			if (gameOver) {
				DrawGameOver (spritebatch, gameTime);
			}

			//Levelup
			if (levelupTimer > 0) {
				DrawLevelUp (spritebatch);
			}
		}

		protected void DrawLevelUp (SpriteBatch spritebatch)
		{
			Vector2 levelUpPos = new Vector2 (view.Width / 2 - levelUpTexture.Width / 2, levelUpPosY);
			spritebatch.Draw (levelUpTexture, levelUpPos, Color.White);
		}

		/// <summary>
		/// A selected item pulses in scale by up to 5 percent on a sine of game time at 6 radians
		/// per second and is tinted yellow; bounceOrigin moves the top-left by half the scaled size
		/// so the pulse stays centered. isOn false draws it grey, as the tweet button is once a
		/// tweet is sent.
		/// </summary>
		private void DrawMenuItem (Vector2 position, Texture2D texture, bool selected, GameTime gameTime, SpriteBatch spritebatch, bool isOn)
		{
			if (selected) {
				double time = gameTime.TotalGameTime.TotalSeconds;
				float pulsate = (float)System.Math.Sin (time * 6);

				// Menu Items should pulsate 
				float scale = 1 + pulsate * 0.05f;

				Vector2 originalOrigin = new Vector2 (texture.Width / 2, texture.Height / 2);
				Vector2 bounceOrigin = position + originalOrigin;
				Rectangle rect = new Rectangle ((int)position.X, (int)position.Y, texture.Width, texture.Height);

				float range = 20;
				rect.X -= (int)(scale * range);
				rect.Width += (int)(scale * 2 * range);
				rect.Y -= (int)(scale * range);
				rect.Height += (int)(scale * 2 * range);

				bounceOrigin.X -= texture.Width * scale / 2;
				bounceOrigin.Y -= texture.Height * scale / 2;

				Color c = Color.Yellow;
				if (isOn == false)
					c = Color.Gray;
				
				spritebatch.Draw (texture, bounceOrigin, null, c, 0,
					Vector2.Zero, scale, SpriteEffects.None, 0);
			} else {
				Color c = Color.White;
				if (isOn == false)
					c = Color.Gray;
				spritebatch.Draw (texture, position, c);
			}
		}

		/// <summary>
		/// The banner is centered horizontally at its tweened Y. With a positive score both buttons
		/// are drawn at their tweened positions; otherwise only exit is drawn, always highlighted,
		/// in the first button slot below the banner.
		/// </summary>
		protected void DrawGameOver (SpriteBatch spritebatch, GameTime gameTime)
		{
			Vector2 gameOverPos = new Vector2 (view.Width / 2 - gameOverTexture.Width / 2, this.gameOverPos.Y);
			spritebatch.Draw (gameOverTexture, gameOverPos, Color.White);

			float acc = gameOverPos.Y + exitGameTexture.Height + 10;
			if (score > 0) {
				DrawMenuItem(twitterPos, twitterTexture, gameOverMenuItemSelected == gameOverTwitter, gameTime, spritebatch, !tweetSent);
				DrawMenuItem (exitPos, exitGameTexture, 
					gameOverMenuItemSelected == gameOverExit, gameTime, spritebatch, true);
			} else {
				Vector2 exitPos = new Vector2 (view.Width / 2 - exitGameTexture.Width / 2, acc);
				DrawMenuItem (exitPos, exitGameTexture, true, gameTime, spritebatch, true);
			}
		}

		/// <summary>
		/// Each image covers one 1000 ms band of the 4000 ms countdown, from countDownThree above
		/// 3000 ms down to countDownGo at or below 1000 ms, each centered on screen.
		/// </summary>
		protected void DrawCountDown (SpriteBatch spritebatch)
		{
			if (startCountDown > 0) {
				if (startCountDown >= 0 && startCountDown <= 1000) {
					Vector2 pos = new Vector2 (view.Width / 2 - countDownGo.Width / 2, view.Height / 2 - countDownGo.Height / 2);
					spritebatch.Draw (countDownGo, pos, Color.White);
				} else 
				if (startCountDown > 1000 && startCountDown <= 2000) {
					Vector2 pos = new Vector2 (view.Width / 2 - countDownOne.Width / 2, view.Height / 2 - countDownOne.Height / 2);
					spritebatch.Draw (countDownOne, pos, Color.White);
				} else 
				if (startCountDown > 2000 && startCountDown <= 3000) {
					Vector2 pos = new Vector2 (view.Width / 2 - countDownTwo.Width / 2, view.Height / 2 - countDownTwo.Height / 2);
					spritebatch.Draw (countDownTwo, pos, Color.White);
				} else 
				if (startCountDown > 3000 && startCountDown <= 4000) {
					Vector2 pos = new Vector2 (view.Width / 2 - countDownThree.Width / 2, view.Height / 2 - countDownThree.Height / 2);
					spritebatch.Draw (countDownThree, pos, Color.White);
				}
			}
		}

		/// <summary>
		/// Refreshes label text before drawing, so a score change shows the same frame, then draws
		/// the pause button at pauseBtnRect.
		/// </summary>
		protected virtual void DrawUI (GameTime gametime, SpriteBatch spritebatch)
		{
			UpdateUI ();
			scoreTextbox.Draw (gametime, spritebatch);
			levelTextbox.Draw (gametime, spritebatch);
			nextLevelTextbox.Draw (gametime, spritebatch);

			spritebatch.Draw (pauseBtnTexture, pauseBtnRect, Color.White);
		}

		/// <summary>
		/// Rolls one gem into (x, y). A power-up appears when a 0 to 99 roll is at most
		/// powerUpChance and none is on cooldown; otherwise a colour is drawn below saveLimit. On
		/// Medium a first roll above 10, 89 chances in 100, cuts the colours to three for this gem.
		/// </summary>
		protected void AddRandGem (int x, int y)
		{			
			int randNum2 = 0;

			int saveLimit = randomGemLimit;

			if (diffuclty == Diffuclty.Medium) {
				randNum2 = rand.Next (100);
				if (randNum2 > 10)
					saveLimit = 3;
			}

			randNum2 = rand.Next (100);

			if (randNum2 <= powerUpChance && powerUpSpawned == false) {				
				powerUpSpawned = true;
				powerUpSpawnTimer = powerUpCoolDown;
				randNum2 = rand.Next (100);
				// Four equal bands, two for each type, give Bomb and Time an even split.
				if (randNum2 < 25) {
					AddGem (GemType.Bomb, x, y);
				} else if (randNum2 >= 25 && randNum2 < 50) {
					AddGem (GemType.Time, x, y);
				} else if (randNum2 >= 50 && randNum2 < 75) {
					AddGem (GemType.Bomb, x, y);
				} else {
					AddGem (GemType.Time, x, y);
				}

				Helper.SoundPlayer.PlayPowerUpSound ();
			} else {
				int randNum = rand.Next (saveLimit);

				// 0 red, 1 green, 2 blue, 3 yellow; with a limit of 3, yellow is never drawn.
				switch (randNum) {
				case 0:
					//red
					AddGem (GemType.Red, x, y);
					break;
				case 2:
					AddGem (GemType.Blue, x, y);
					break;

				case 1:
					AddGem (GemType.Green, x, y);
					break;

				case 3:
					AddGem (GemType.Yellow, x, y);
					break;

				default:
					AddGem (GemType.Red, x, y);
					break;
				}
			}
		}

		/// <summary>
		/// Creates a gem of the given type only if the cell is empty and returns whether it did, so
		/// replacing a gem needs the cell cleared first. Each type takes its own 32 by 32 frames
		/// from the shared sprite sheet and the 29 px cell size; Bomb sets four frames, while Time
		/// sets a texture and glow frame only.
		/// </summary>
		public bool AddGem (GemType gemType, int posX, int posY)
		{
			if (boardArray [posX, posY] == null) {

				switch (gemType) {
				case GemType.Red:
					boardArray [posX, posY] = new Gem (posX, posY, Color.Red, blobsSpriteSheet, GemType.Red);
					boardArray [posX, posY].TextureRect = new Rectangle (96, 32, 32, 32);
					boardArray [posX, posY].ShockRect = new Rectangle (128, 32, 32, 32);
					boardArray [posX, posY].BlinkRect = new Rectangle (160, 32, 32, 32);
					boardArray [posX, posY].GemWidth = gemWidth;
					boardArray [posX, posY].GemHeight = gemHeight;
					return true;

				case GemType.Green:
					boardArray [posX, posY] = new Gem (posX, posY, Color.Green, blobsSpriteSheet, GemType.Green);
					boardArray [posX, posY].TextureRect = new Rectangle (0, 32, 32, 32);
					boardArray [posX, posY].ShockRect = new Rectangle (32, 32, 32, 32);
					boardArray [posX, posY].BlinkRect = new Rectangle (64, 32, 32, 32);
					boardArray [posX, posY].GemWidth = gemWidth;
					boardArray [posX, posY].GemHeight = gemHeight;
					return true;

				case GemType.Blue:
					boardArray [posX, posY] = new Gem (posX, posY, Color.Blue, blobsSpriteSheet, GemType.Blue);
					boardArray [posX, posY].TextureRect = new Rectangle (0, 0, 32, 32);
					boardArray [posX, posY].ShockRect = new Rectangle (32, 0, 32, 32);
					boardArray [posX, posY].BlinkRect = new Rectangle (64, 0, 32, 32);
					boardArray [posX, posY].GemWidth = gemWidth;
					boardArray [posX, posY].GemHeight = gemHeight;
					return true;

				case GemType.Yellow:
					boardArray [posX, posY] = new Gem (posX, posY, Color.Yellow, blobsSpriteSheet, GemType.Yellow);
					boardArray [posX, posY].TextureRect = new Rectangle (96, 0, 32, 32);
					boardArray [posX, posY].ShockRect = new Rectangle (128, 0, 32, 32);
					boardArray [posX, posY].BlinkRect = new Rectangle (160, 0, 32, 32);
					boardArray [posX, posY].GemWidth = gemWidth;
					boardArray [posX, posY].GemHeight = gemHeight;
					return true;
				
				case GemType.Bomb:
					boardArray [posX, posY] = new Gem (posX, posY, Color.DarkBlue, blobsSpriteSheet, GemType.Bomb);
					boardArray [posX, posY].TextureRect = new Rectangle (0, 64, 32, 32);
					boardArray [posX, posY].ShockRect = new Rectangle (32, 64, 32, 32);
					boardArray [posX, posY].BlinkRect = new Rectangle (64, 64, 32, 32);
					boardArray [posX, posY].GlowRect = new Rectangle (96, 64, 32, 32);
					boardArray [posX, posY].GemWidth = gemWidth;
					boardArray [posX, posY].GemHeight = gemHeight;
					return true;

				case GemType.Time:
					boardArray [posX, posY] = new Gem (posX, posY, Color.Pink, blobsSpriteSheet, GemType.Time);
					boardArray [posX, posY].TextureRect = new Rectangle (192, 0, 32, 32);
					boardArray [posX, posY].GlowRect = new Rectangle (224, 0, 32, 32);
					boardArray [posX, posY].GemWidth = gemWidth;
					boardArray [posX, posY].GemHeight = gemHeight;
					return true;


				// Any other type becomes a red gem with an empty frame rectangle.
				default:
					boardArray [posX, posY] = new Gem (posX, posY, Color.Red, blobsSpriteSheet, GemType.Red);
					boardArray [posX, posY].TextureRect = new Rectangle (0, 0, 0, 0);
					boardArray [posX, posY].GemWidth = gemWidth;
					boardArray [posX, posY].GemHeight = gemHeight;
					return true;
				}
			}

			return false;
		}
	}
}
