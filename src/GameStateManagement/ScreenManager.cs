#region Using Statements
using System;
using System.Collections.Generic;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using NordeRix;
#endregion

namespace GameStateManagement
{
    /// <summary>
    /// The screen manager is a component which manages one or more GameScreen
    /// instances. It maintains a stack of screens, calls their Update and Draw
    /// methods at the appropriate times, and automatically routes input to the
    /// topmost active screen. Notifications are drawn over all the screens.
    /// </summary>
    public class ScreenManager : DrawableGameComponent
    {
        #region Fields

        List<GameScreen> screens = new List<GameScreen>();
        List<GameScreen> screensToUpdate = new List<GameScreen>();
        List<Notification> notifications = new List<Notification>();

        InputState input = new InputState();

        SpriteBatch spriteBatch;
        BitmapFont font;
        Texture2D blankTexture;
        Texture2D notificationTexture;

        bool isInitialized;

        /// <summary>
        /// The thread that runs the game loop; calls made from other threads are queued onto it.
        /// </summary>
        Thread gameThread = Thread.CurrentThread;

        #endregion

        #region Properties

        /// <summary>
        /// A default SpriteBatch shared by all the screens.
        /// </summary>
        public SpriteBatch SpriteBatch
        {
            get { return spriteBatch; }
        }

        /// <summary>
        /// A default font shared by all the screens.
        /// </summary>
        public BitmapFont Font
        {
            get { return font; }
        }

        /// <summary>
        /// The box drawn behind a notification.
        /// </summary>
        public Texture2D NotificationTexture
        {
            get { return notificationTexture; }
        }

        #endregion

        #region Initialization

        /// <summary>
        /// Constructs a new screen manager component.
        /// </summary>
        public ScreenManager(Game game)
            : base(game)
        {
            new Twitter.TwitterController(this);
        }

        public override void Initialize()
        {
            base.Initialize();

            isInitialized = true;
        }

        /// <summary>
        /// Load your graphics content.
        /// </summary>
        protected override void LoadContent()
        {
            // Load content belonging to the screen manager.
            ContentManager content = Game.Content;

            spriteBatch = new SpriteBatch(GraphicsDevice);
            font = new BitmapFont(new Pusab_32(), "fonts/Pusab_32_0", content);
            blankTexture = content.Load<Texture2D>("blank");
            notificationTexture = content.Load<Texture2D>("gradient");
            Helper.SoundPlayer.LoadSounds(content);

            // The mouse stands in for the touch panel, in back buffer pixels.
            TouchPanel.DisplayWidth = GraphicsDevice.PresentationParameters.BackBufferWidth;
            TouchPanel.DisplayHeight = GraphicsDevice.PresentationParameters.BackBufferHeight;
            TouchPanel.EnableMouseGestures = true;

            // Tell each of the screens to load their content.
            foreach (GameScreen screen in screens)
            {
                screen.LoadContent();
                screen.HasLoaded();
            }
        }

        /// <summary>
        /// Unload your graphics content.
        /// </summary>
        protected override void UnloadContent()
        {
            // Tell each of the screens to unload their content.
            foreach (GameScreen screen in screens)
            {
                screen.UnloadContent();
            }
        }

        #endregion

        #region Update and Draw

        /// <summary>
        /// Allows each screen to run logic.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            // Read the keyboard and gamepad.
            input.Update();

            // Make a copy of the master screen list, to avoid confusion if
            // the process of updating one screen adds or removes others.
            screensToUpdate.Clear();

            foreach (GameScreen screen in screens)
                screensToUpdate.Add(screen);

            bool otherScreenHasFocus = !Game.IsActive;
            bool coveredByOtherScreen = false;

            // Loop as long as there are screens waiting to be updated.
            while (screensToUpdate.Count > 0)
            {
                // Pop the topmost screen off the waiting list.
                GameScreen screen = screensToUpdate[screensToUpdate.Count - 1];

                screensToUpdate.RemoveAt(screensToUpdate.Count - 1);

                // Update the screen.
                screen.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

                if (screen.ScreenState == ScreenState.TransitionOn ||
                    screen.ScreenState == ScreenState.Active)
                {
                    // If this is the first active screen we came across,
                    // give it a chance to handle input.
                    if (!otherScreenHasFocus)
                    {
                        screen.HandleInput(input);

                        otherScreenHasFocus = true;
                    }

                    // If this is an active non-popup, inform any subsequent
                    // screens that they are covered by it.
                    if (!screen.IsPopup)
                        coveredByOtherScreen = true;
                }
            }

            foreach (Notification notification in notifications.ToArray())
                notification.Update(gameTime);
        }

        /// <summary>
        /// Tells each screen to draw itself, then the notifications over them.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            foreach (GameScreen screen in screens)
            {
                if (screen.ScreenState == ScreenState.Hidden)
                    continue;

                screen.Draw(gameTime);
            }

            // A notification removes itself once it has faded out, so walk a copy.
            foreach (Notification notification in notifications.ToArray())
                notification.Draw(gameTime);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Adds a new screen to the screen manager.
        /// </summary>
        public void AddScreen(GameScreen screen, PlayerIndex? controllingPlayer)
        {
            if (QueuedOnGameThread(() => AddScreen(screen, controllingPlayer)))
                return;

            screen.ControllingPlayer = controllingPlayer;
            screen.ScreenManager = this;

            // If we have a graphics device, tell the screen to load content.
            if (isInitialized)
            {
                screen.LoadContent();
                screen.HasLoaded();
            }

            screens.Add(screen);

            // update the TouchPanel to respond to gestures this screen is interested in
            TouchPanel.EnabledGestures = screen.EnabledGestures;
        }

        /// <summary>
        /// Removes a screen at once; GameScreen.ExitScreen lets it transition off first.
        /// </summary>
        public void RemoveScreen(GameScreen screen)
        {
            // If we have a graphics device, tell the screen to unload content.
            if (isInitialized)
            {
                screen.UnloadContent();
            }

            screens.Remove(screen);
            screensToUpdate.Remove(screen);

            // if there is a screen still in the manager, update TouchPanel
            // to respond to gestures that screen is interested in.
            if (screens.Count > 0)
            {
                TouchPanel.EnabledGestures = screens[screens.Count - 1].EnabledGestures;
            }
        }

        /// <summary>
        /// A copy of the screen list; screens are only added and removed through AddScreen and RemoveScreen.
        /// </summary>
        public GameScreen[] GetScreens()
        {
            return screens.ToArray();
        }

        /// <summary>
        /// Shows a notification over the screens until it fades out.
        /// </summary>
        public void AddNotification(Notification notification)
        {
            if (QueuedOnGameThread(() => AddNotification(notification)))
                return;

            notification.ScreenManager = this;
            notification.LoadContent();
            notifications.Add(notification);
        }

        public void RemoveNotification(Notification notification)
        {
            notification.UnloadContent();
            notifications.Remove(notification);
        }

        /// <summary>
        /// Helper draws a translucent black fullscreen sprite, used for fading
        /// screens in and out, and for darkening the background behind popups.
        /// </summary>
        public void FadeBackBufferToBlack(float alpha)
        {
            Viewport viewport = GraphicsDevice.Viewport;

            spriteBatch.Begin();

            spriteBatch.Draw(blankTexture,
                             new Rectangle(0, 0, viewport.Width, viewport.Height),
                             Color.Black * alpha);

            spriteBatch.End();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Called from a worker thread, queues the call onto the game thread and returns true.
        /// </summary>
        bool QueuedOnGameThread(Action call)
        {
            if (Thread.CurrentThread == gameThread)
                return false;

            GameStateManagementGame.Game.Dispatcher.BeginInvoke(call);
            return true;
        }

        #endregion
    }
}
