/*
 * Sizes the back buffer from the first entry of the screen sizes and publishes the instance
 * through the static Game property. It creates a Dispatcher that each Update drains before the
 * components update. It also registers a ScreenManager with the first screens and a loading-screen
 * request. Each Draw clears to black before the components draw.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Sce.PlayStation.Core.Graphics;
#endregion

namespace GameStateManagement
{
  /// <summary>
  /// Sample showing how to manage different game states, with transitions
  /// between menu screens, a loading screen, running the game, and pausing.
  /// </summary>

  public class GameStateManagementGame : Microsoft.Xna.Framework.Game
  {
    GraphicsDeviceManager graphics;
    ScreenManager screenManager;
    static GameStateManagementGame Game_;
    public static GameStateManagementGame Game {
      get { return Game_; }
      private set { Game_ = value; }
    }

    Dispatcher dispatcher_;
    public Dispatcher Dispatcher  {
        get { return dispatcher_; }
        private set { dispatcher_ = value; }
    }

    public bool HasLoaded = false;
    public GameStateManagementGame() {     
      // HasLoaded becomes true at the very start of the constructor, before any screen exists.
      HasLoaded = true;
      // The most recently built instance replaces any earlier one in the static property.
      Game = this;
      Dispatcher = new Dispatcher();
      int screenWidth = GraphicsContext.ScreenSizes[0].Width;
      int screenHeight = GraphicsContext.ScreenSizes[0].Height;
      Content.RootDirectory = "Content";
      graphics = new GraphicsDeviceManager(this);
      graphics.PreferredBackBufferWidth = screenWidth;
      graphics.PreferredBackBufferHeight = screenHeight;
      // Create the screen manager component.
      if (screenManager == null) {
          screenManager = new ScreenManager(this);
          Components.Add(screenManager);

      // Activate the first screens.
          screenManager.AddScreen(new BackgroundScreen(), null);
          screenManager.AddScreen(new TitleScreen(), null);
          screenManager.AddScreen(new PressStartScreen(), null);

          // A second, separately built set of the same three screen types goes to
          // LoadingScreen.Load, with true as its flag.
          LoadingScreen.Load(screenManager, true, null, new BackgroundScreen(), new TitleScreen(), new PressStartScreen());
      }
    }

    protected override void Update(GameTime gameTime)
    {
      // Queued dispatcher work runs before the components, so it takes effect in the same frame.
      Dispatcher.DoEvents();
      base.Update(gameTime);
    }
    /// <summary>
    /// Load your graphics content.
    /// </summary>
    protected override void LoadContent()
    {

      foreach (string asset in preloadAssets)
      {
      }
    }

    protected override void Draw(GameTime gameTime)
    {        
      // Clears before base.Draw so the screen manager's output is drawn over black.
      graphics.GraphicsDevice.Clear(Color.Black);
      base.Draw(gameTime);
    }
    private static readonly string[] preloadAssets = new string[] {"gradient"};
  }
}
