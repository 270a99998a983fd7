/*
 * Shows a short text message in a padded box near the bottom-right corner of the viewport, which
 * fades in, stays for a set time, then fades out and removes itself. ScreenManager must be
 * assigned before LoadContent, which takes the font and background texture from it and works out
 * the box and text positions once. Update counts elapsed milliseconds and clears Active when the
 * limit is reached. Draw steps the opacity towards full or zero depending on Active, and hands the
 * notification back to the manager once it is both inactive and fully transparent.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using NordeRix;

namespace GameStateManagement
{
    public class Notification
    {
        /// <summary>
        /// Padding in pixels around the measured text: hPad on the left and right, vPad on the top
        /// and bottom.
        /// </summary>
        const int hPad = 32;
        const int vPad = 16;

        #region Properties

        /// <summary>
        /// Gets or sets the active state of this alert.
        /// </summary>
        public bool Active { get { return active; } internal set { active = value; } }
        /// <summary>
        /// Gets the screen manager.
        /// </summary>
        public ScreenManager ScreenManager { get { return screenManager; } internal set { screenManager = value; } }
        #endregion

        #region Fields
        float timer = 0f;
        /// <summary>
        /// Display time in milliseconds before the fade-out starts; Update adds elapsed time to
        /// timer and compares it against this.
        /// </summary>
        float timeLimit = 2500f;


        BitmapFont font;

        ContentManager content;
        Texture2D background;

        string message = "";
        Vector2 messagePosition;
        Rectangle alertSize;

        bool active = true;
        /// <summary>
        /// Opacity applied to both the background and the text, kept between 0 and 1 by Draw.
        /// </summary>
        float alpha = 0f;
        ScreenManager screenManager;


        #endregion

        #region Initialization

        public Notification(string text)
        {

            message = text;

        }

        public void LoadContent()
        {
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            Console.WriteLine("Not LoadContent");
            font = screenManager.Font;
            background = screenManager.NotificationTexture;
            Vector2 size = font.MeasureString(message);
            alertSize = new Rectangle(0, 0, (int)size.X, (int)size.Y);
            Console.WriteLine("Load 1");

            Viewport viewport = screenManager.GraphicsDevice.Viewport;
            Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);
            alertSize.X = (int)(viewportSize.X - alertSize.Width) / 2;
            alertSize.Y = (int)(viewportSize.Y - alertSize.Height) / 2;
            Console.WriteLine("Load 2");

            // Adding 64 to the width and 32 to the height puts hPad on both sides horizontally and
            // vPad on both sides vertically.
            alertSize.X -= hPad;
            alertSize.Width += 64;
            alertSize.Y -= vPad;
            alertSize.Height += 32;
            Console.WriteLine("Load 3");

            // The box is then placed 10 pixels in from the right and bottom edges: with an 800x480
            // viewport and 200x30 text, the box is 264x62 at (526, 408).
            Vector2 tempSize = new Vector2(
                screenManager.GraphicsDevice.Viewport.Width - alertSize.Width - 10,
                screenManager.GraphicsDevice.Viewport.Height - alertSize.Height - 10);
            alertSize.X = (int)tempSize.X;
            alertSize.Y = (int)tempSize.Y;


            // The text is centred horizontally in the box and sits vPad below its top; in the
            // example above it starts at (558, 424).
            messagePosition = new Vector2(alertSize.X, alertSize.Y);
            messagePosition.X += (alertSize.Width - size.X) / 2;
            messagePosition.Y += vPad;
            Console.WriteLine("Load 4");

        }

        #endregion

        #region Management Methods

        /// <summary>
        /// Unloads all loaded content for this alert.
        /// </summary>
        public void UnloadContent()
        {
            // Only valid after LoadContent, which is where the content manager is created.
            content.Unload();
        }

        /// <summary>
        /// Advances the display timer and deactivates the notification
        /// once its time limit has passed.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            Console.WriteLine("Update 1");
            timer += (float)gameTime.ElapsedGameTime.TotalMilliseconds;
            if (timer >= timeLimit)
            {
                active = false;
            }
            Console.WriteLine("Update 2");
        }
        #endregion


        #region Draw
        public void Draw(GameTime gameTime)
        {
            Console.WriteLine("Draw 1");
            if (active)
            {
                // The fade is counted in Draw calls rather than in time: 32 calls take alpha from
                // 0 to 1, and another 32 take it back down.
                alpha = Math.Min(alpha + 1f/32f, 1f);
            }
            else
            {
                alpha = Math.Max(alpha - 1f/32f, 0f);
            }


            SpriteBatch spriteBatch = screenManager.SpriteBatch;
            spriteBatch.Begin();
            Console.WriteLine("Draw 2");

            if (background != null)
            {
                spriteBatch.Draw(background, alertSize, Color.White*alpha);
            }
            Console.WriteLine("Draw 3");

            font.DrawString(spriteBatch, message, messagePosition, 1.0f, Color.White*alpha);
            Console.WriteLine("Draw 4");

            spriteBatch.End();

            // Removal waits for the fade-out to finish, so a notification that expires while still
            // fading in first fades back down from its current opacity.
            if (alpha <= 0f && !active)
            {
                screenManager.RemoveNotification(this);
            }

        }
        #endregion
    }
}
