using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using XNATweener;
using System.Collections.Generic;
using Blobs;

namespace GameStateManagement
{
    /// <summary>
    /// This screen is the loaded to start the game.
    /// </summary>
    public class TitleScreen : GameScreen
    {
        Blobs.Gem yellowGem;
        ContentManager content;
        float pauseAlpha;
        List<Tweener> tweenerList = new List<Tweener>();
        /// <summary>
        /// Both titles start 500 units above the screen so the first frames show nothing before the
        /// tween brings them in.
        /// </summary>
        float titlePosY = -500f;
        float blinkinTitlePosY = -500f;
        float scale = 1f;
        
        static Texture2D titleTexture;
        static Texture2D blinkinTitleTexture;

        public TitleScreen()
        {
            this.TransitionOnTime = System.TimeSpan.FromSeconds(0.5);
            this.TransitionOffTime = System.TimeSpan.FromSeconds(0.5);
        }
        public TitleScreen(float scale)
        {
            this.scale = scale;
            this.TransitionOnTime = System.TimeSpan.FromSeconds(0.5);
            this.TransitionOffTime = System.TimeSpan.FromSeconds(0.5);
        }

        /// <summary>
        /// Loads content for the title screen.
        /// </summary>
        public override void LoadContent()
        {
            // Create the graphics content.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            // Load all the content needed.
            if(titleTexture == null)
                titleTexture = content.Load<Texture2D>("StartScreen/Start_Title");
            if (blinkinTitleTexture == null)
                blinkinTitleTexture = content.Load<Texture2D>("StartScreen/Start_Blinkin_Title");

            // Set up the positions of everything.
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Rectangle fullscreen = new Rectangle(0, 0, viewport.Width, viewport.Height);

            // The main title drops from just above the screen to rest below the blinking title,
            // ten units higher than the blinking title's scaled height.
            Tweener tweener = new Tweener(-titleTexture.Height, (blinkinTitleTexture.Height - 10) * scale, 2.5f, Bounce.EaseOut);
            tweener.PositionChanged += (float newPos) => { titlePosY = newPos; };
            tweener.Ended += () => { };
            tweenerList.Add(tweener);

            // The blinking title ends at y = 15 unscaled, while the main title's resting spot
            // follows scale.
            tweener = new Tweener(-titleTexture.Height, 15f, 2.5f, Bounce.EaseOut);
            tweener.PositionChanged += (float newPos) => { blinkinTitlePosY = newPos; };
            tweener.Ended += () => { };
            tweenerList.Add(tweener);

            // Once the load has finished, we use ResetElapsedTime to tell the game's
            // timing mechanism that we have just finished a very long frame, and that
            // it should not try to catch up.
            ScreenManager.Game.ResetElapsedTime();
        }

        public override void UnloadContent()
        {
        }
        /// <summary>
        /// Updates the title screen.
        /// </summary>
        /// <param name="gameTime">GameTime - A snapshot of the Game's timing state.</param>
        /// <param name="otherScreenHasFocus">bool - Tell if this screen has other screens that are drawn over it.</param>
        /// <param name="coveredByOtherScreen">bool - Tells if the to cover the other screens.</param>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // Passes false for coveredByOtherScreen so this screen keeps updating and stays
            // visible while other screens sit on top.
            base.Update(gameTime, otherScreenHasFocus, false);

            // Update the tweeners and remove the ones that have finished.
            for (int i = 0; i < tweenerList.Count; i++)
            {
                Tweener tweener = tweenerList[i];

                tweener.Update(gameTime);

                if (tweener.HasEnded)
                {
                    // Removing in place shifts the later items down one index; the decrement below
                    // makes the loop look at that index again.
                    tweenerList.Remove(tweener);

                    // Decrement so the next tweener doesn't get skipped.
                    i--;
                }
            }
            
            // Gradually fade in and out of having the pause alpha on
            pauseAlpha = System.Math.Max(pauseAlpha - 1f / 32, 0);
        }

        /// <summary>
        /// Draws the title screen.
        /// </summary>
        /// <param name="gameTime"></param>
        public override void Draw(GameTime gameTime)
        {
            // Things we need
            GraphicsDevice device = ScreenManager.GraphicsDevice;
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            // Set up the positions of everything.
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Rectangle fullscreen = new Rectangle(0, 0, viewport.Width, viewport.Height);

            spriteBatch.Begin();

            // Centres each texture across the screen after scaling; for example a 600 wide texture
            // at scale 0.8 on a 960 wide screen gives x = 240.
            float xPos = (fullscreen.Width - blinkinTitleTexture.Width * scale) / 2f;
            
            spriteBatch.Draw(blinkinTitleTexture, new Vector2(xPos, blinkinTitlePosY), null, Color.White, 0, Vector2.Zero, scale, SpriteEffects.None, 1f);

            xPos = (fullscreen.Width - titleTexture.Width * scale) / 2f;

            spriteBatch.Draw(titleTexture, new Vector2(xPos, titlePosY), null, Color.White, 0, Vector2.Zero, scale, SpriteEffects.None, 1f);

            spriteBatch.End();

            // If the game is transitioning or pausing, fade everything to black.
            if (TransitionPosition > 0 || pauseAlpha > 0)
            {
                // pauseAlpha is halved, so at most it blends halfway from the transition fade
                // toward full black.
                float alpha = MathHelper.Lerp(1f - TransitionAlpha, 1f, pauseAlpha / 2);

                ScreenManager.FadeBackBufferToBlack(alpha);
            }
        }
    }
}
