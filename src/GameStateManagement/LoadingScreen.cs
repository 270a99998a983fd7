using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Threading;
using System.Diagnostics;

namespace GameStateManagement
{   
    /// <summary>
    /// The loading screen coordinates transitions between the menu system and the
    /// game itself.  Normally one screen will transition off at the same time as
    /// the next is transitioning on, but for larger transitions that can take a
    /// longer time to load their data, we want the menu system to be entirely
    /// gone before we start loading the game.  This is done as follows:
    /// 
    /// - Tell all the existing screens to start transitioning off.
    /// - Activate a loading screen, which will transition on at the same time.
    /// - The loading screen watches the state of the previous screens.
    /// - When it sees they have finished transitioning off, it activates the real
    ///   next screen, which may take a long time to load its data. The loading
    ///   screen will be the only thing displayed while this load is taking place.
    /// </summary>
    internal class LoadingScreen : GameScreen
    {
        #region Fields

        bool loadingIsSlow;
        bool otherScreensAreGone;

        GameScreen[] screensToLoad;

        Thread backgroundThread;
        EventWaitHandle backgroundThreadExit;
        GraphicsDevice graphicsDevice;
        GameTime loadStartTime;
        TimeSpan loadAnimationTimer;
        #endregion

        #region Initialization


        /// <summary>
        /// The constructor is private: loading screens should
        /// be activated via the static Load method instead.
        /// </summary>
        private LoadingScreen(ScreenManager screenManager, bool loadingIsSlow,
                              GameScreen[] screensToLoad)
        {
            this.loadingIsSlow = loadingIsSlow;
            this.screensToLoad = screensToLoad;

            this.TransitionOnTime = TimeSpan.FromSeconds(0.5);
            // Only slow loads get a worker thread, which keeps presenting the animation while the
            // next screens load on the main thread.
            if (loadingIsSlow)
            {
                backgroundThread = new Thread(BackgroundWorkerThread);
                backgroundThreadExit = new ManualResetEvent(false);
                graphicsDevice = screenManager.GraphicsDevice;
            }
        }


        /// <summary>
        /// Activates the loading screen.
        /// </summary>
        public static void Load(ScreenManager screenManager, bool loadingIsSlow,
                                PlayerIndex? controllingPlayer,
                                params GameScreen[] screensToLoad)
        {
            // Tell all the current screens to transition off.
            foreach (GameScreen screen in screenManager.GetScreens())
                screen.ExitScreen();

            // Create and activate the loading screen.
            LoadingScreen loadingScreen = new LoadingScreen(screenManager,
                                                                    loadingIsSlow,
                                                                    screensToLoad);

            screenManager.AddScreen(loadingScreen, controllingPlayer);
        }


        #endregion

        #region Update and Draw


        /// <summary>
        /// Updates the loading screen.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                    bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            if (otherScreensAreGone)
            {
                // Start the animation thread just before the screens are added, because AddScreen
                // runs their potentially long LoadContent.
                if(backgroundThread!=null)
                {
                    loadStartTime = gameTime;
                    backgroundThread.Start();
                }
                // Once the previous screens are gone,
                // activate the real screens.
                ScreenManager.RemoveScreen(this);

                foreach (GameScreen screen in screensToLoad)
                {
                    if (screen != null)
                    {
                        ScreenManager.AddScreen(screen, ControllingPlayer);
                    }
                }

                // Stop and join the thread before returning so it never draws at the same time as
                // the main loop.
                if(backgroundThread!=null)
                {
                    backgroundThreadExit.Set();
                    backgroundThread.Join();
                    backgroundThreadExit.Dispose();
                }
                // Prevents the time spent loading from reaching the new screens as one large
                // elapsed-time step.
                ScreenManager.Game.ResetElapsedTime();
            }
        }


        /// <summary>
        /// Draws the loading screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // If we are the only active screen, that means all the previous screens
            // must have finished transitioning off. We check for this in the Draw
            // method, rather than in Update, because it isn't enough just for the
            // screens to be gone: in order for the transition to look good we must
            // have actually drawn a frame without them before we perform the load.
            if ((ScreenState == ScreenState.Active) &&
                (ScreenManager.GetScreens().Length == 1))
            {
                // Set in Draw so that Update performs the load only after a frame has been shown
                // without the old screens.
                otherScreensAreGone = true;
            }
            // The gameplay screen takes a while to load, so we display a loading
            // message while that is going on, but the menus load very quickly, and
            // it would look silly if we flashed this up for just a fraction of a
            // second while returning from the game to the menus. This parameter
            // tells us how long the loading is going to take, so we know whether
            // to bother drawing the message.
            if (loadingIsSlow)
            {
                SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
                NordeRix.BitmapFont font = ScreenManager.Font;

                string message = "Loading";


                spriteBatch.Begin();

                if (font != null)
                {
                    // Center the text in the viewport.
                    Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
                    Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);
                    Vector2 textSize = font.MeasureString(message);
                    Vector2 position = (viewportSize - textSize) / 2;

                    Color color = Color.White * TransitionAlpha;


                    loadAnimationTimer += gameTime.ElapsedGameTime;
                    // Dots are added five times per second and cycle through 0 to 9 of them,
                    // restarting every two seconds.
                    int k = (int)(loadAnimationTimer.TotalSeconds * 5.0f) % 10;
                    message += new string('.', k);

                    // Draw the text.
                    font.DrawString(spriteBatch, message, position, 1.0f, color);
                }

                spriteBatch.End();
            }


        }


        #endregion
        #region BackgroundThread

        void BackgroundWorkerThread()
        {
            long lastTime = Stopwatch.GetTimestamp();
            // Redraws roughly every 33 ms (about 30 fps) until Update signals the exit event.
            while (!backgroundThreadExit.WaitOne(33))
            {
                GameTime gameTime = GetGameTime(ref lastTime);
                DrawLoadAnimation(gameTime);
            }
        }
        GameTime GetGameTime(ref long lastTime)
        {
            long newTime = Stopwatch.GetTimestamp();
            long newDiff = newTime - lastTime;
            lastTime = newTime;
            // Converts Stopwatch ticks to TimeSpan ticks; Stopwatch.Frequency varies by platform.
            TimeSpan dt = TimeSpan.FromTicks(newDiff * TimeSpan.TicksPerSecond / Stopwatch.Frequency);
            return new GameTime(loadStartTime.TotalGameTime + dt, dt);
        }
        void DrawLoadAnimation(GameTime gameTime)
        {
            if (graphicsDevice == null || graphicsDevice.IsDisposed)
            {
                return;
            }
            try
            {
                graphicsDevice.Clear(Color.Black);

                Draw(gameTime);

                graphicsDevice.Present();

            }
            catch
            {
                graphicsDevice = null;
            }
        }
        #endregion
    }
}
