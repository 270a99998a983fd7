/*
 * Splash screen that drops an image stretched to the viewport from above the top edge into place,
 * then hands off to the loading screen. HasLoaded starts an elastic tween that moves yPos from its
 * start value to 0. When that tween ends, its Ended handler queues a second tween whose end calls
 * LoadNextScreen. Update advances every queued tweener and drops each one that has ended, and Draw
 * positions the image at yPos.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;
using XNATweener;

namespace GameStateManagement
{
    /// <summary>
    /// Appears before the title screen and slides the
    /// splash image into view.
    /// </summary>
    public class SplashScreen : GameScreen
    {
        /// <summary>
        /// Static, so the texture is loaded once and shared by every instance.
        /// </summary>
        static Texture2D texture;
        Tweener tweener;
        /// <summary>
        /// This start value is replaced by -texture.Height in LoadContent.
        /// </summary>
        float yPos = -1000;
        List<Tweener> tweenerList = new List<Tweener>();

        public SplashScreen()
        {
        }

        public override void LoadContent()
        {
            base.LoadContent();

            // A new ContentManager is created on each LoadContent call, but it loads the texture
            // only while the static texture is still null.
            ContentManager content = new ContentManager(ScreenManager.Game.Services, "Content");
            if (texture == null)
            {
                texture = content.Load<Texture2D>("SplashScreen");
            }

            // Starts the image exactly one image height above the screen, fully hidden, so the
            // tween begins off-screen.
            yPos = -texture.Height;
        }

        /// <summary>
        /// Screen mainly used to complete the XNAs splash screen for loading content - 
        /// Will load the presentation screens at this point which will then load the 
        /// next screen.
        /// </summary>
        private void LoadNextScreen()
        {
            LoadingScreen.Load(ScreenManager, false, null, new BackgroundScreen(), new TitleScreen(), new PressStartScreen());
        }

        public override void HasLoaded()
        {
            base.HasLoaded();
            // Relies on LoadContent having already set yPos, because the tween starts from that
            // value and ends at 0.
            tweener = new Tweener(yPos, 0, 3.5f, Elastic.EaseOut);
            tweener.PositionChanged += (newPos) => {
                                            yPos = newPos;
                                       };
            tweener.Ended += () =>
            {
                // This second tween has no PositionChanged handler, so it changes nothing on
                // screen and acts only as a pause before its Ended handler loads the next screens.
                Tweener t = new Tweener(0, 100, 1.5f, Bounce.EaseOut);
                t.Ended += () => { LoadNextScreen(); };
                tweenerList.Add(t);
            };
            tweenerList.Add(tweener);
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
            // Count is read again on every pass, so a tweener appended while the loop is running
            // is also reached in the same pass. The i-- after a removal keeps the following
            // element from being skipped.
            for(int i = 0; i < tweenerList.Count; i++)
            {
                Tweener t = tweenerList[i];
                t.Update(gameTime);
                if (t.HasEnded)
                {
                    tweenerList.Remove(t);
                    i--;
                }
            }
        }

        /// <summary>
        /// Draws the splash screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;

            Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);
            // The image is stretched to the full viewport size and shifted vertically by yPos.
            Rectangle destRect = new Rectangle(0, (int)yPos, viewport.Width, viewport.Height);

            spriteBatch.Begin();

            spriteBatch.Draw(texture, destRect , (Color.White * TransitionAlpha));
            spriteBatch.End();
        }
    }
}
