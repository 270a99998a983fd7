#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using NordeRix;
#endregion

namespace GameStateManagement
{
    /// <summary>
    /// Shows a blinking prompt under the title and waits for a tap, Enter or Start,
    /// then loads the main menu.
    /// </summary>
    class PressStartScreen : GameScreen
    {
        #region Fields

        const string prompt = "Press Start";

        #endregion

        #region Initialization

        /// <summary>
        /// Constructor.
        /// </summary>
        public PressStartScreen()
        {
            EnabledGestures = GestureType.Tap;

            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        #endregion

        #region Handle Input

        /// <summary>
        /// Only taps are enabled, so any gesture is a tap.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            PlayerIndex playerIndex;

            if (input.IsMenuSelect(ControllingPlayer, out playerIndex) || input.Gestures.Count > 0)
            {
                LoadingScreen.Load(ScreenManager, true, null, new BackgroundScreen(), new TitleScreen(0.65f), new TouchMainMenuScreen());
            }
        }

        #endregion

        #region Draw

        /// <summary>
        /// Draws the prompt centred near the bottom of the screen, pulsing in and out.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            BitmapFont font = ScreenManager.Font;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Vector2 position = new Vector2((viewport.Width - font.MeasureString(prompt).X) / 2,
                                           viewport.Height - 3 * font.LineSpacing);
            float pulse = (float)Math.Abs(Math.Sin(gameTime.TotalGameTime.TotalSeconds * 3));

            ScreenManager.SpriteBatch.Begin();
            font.DrawString(ScreenManager.SpriteBatch, prompt, position, 1f, Color.White * pulse * TransitionAlpha);
            ScreenManager.SpriteBatch.End();
        }

        #endregion
    }
}
