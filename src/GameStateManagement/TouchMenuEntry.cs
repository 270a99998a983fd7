using System;
using NordeRix;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GameStateManagement
{
    /// <summary>
    /// Helper class represents a single entry in a MenuScreen. By default this
    /// just draws the entry text string, but it can be customized to display menu
    /// entries in different ways. This also provides an event that will be raised
    /// when the menu entry is selected.
    /// </summary>
    internal class TouchMenuEntry
    {
        /// <summary>
        /// The text rendered for this entry.
        /// </summary>
        string text;
        /// <summary>
        /// Tracks a fading selection effect on the entry.
        /// </summary>
        /// <remarks>
        /// The entries transition out of the selection effect when they are deselected.
        /// </remarks>
        float selectionFade;

        /// <summary>
        /// The position at which the entry is drawn. This is set by the MenuScreen
        /// each frame in Update.
        /// </summary>
        Vector2 position;

        /// <summary>
        /// Gets or sets the texture of this menu entry.
        /// </summary>
        public Texture2D Texture
        {
            get { return normalTexture; }
            set { normalTexture = value; }
        }

        /// <summary>
        /// Gets or sets the text of this menu entry.
        /// </summary>
        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        /// <summary>
        /// Gets or sets the position at which to draw this menu entry.
        /// </summary>
        public Vector2 Position
        {
            get { return position; }
            set { position = value; }    
        }
        private Texture2D normalTexture;

        /// <summary>
        /// Event raised when the menu entry is selected.
        /// </summary>
        public event EventHandler<PlayerIndexEventArgs> Selected;


        /// <summary>
        /// Method for raising the Selected event.
        /// </summary>
        protected internal virtual void OnSelectEntry(PlayerIndex playerIndex)
        {
            if (Selected != null)
                Selected(this, new PlayerIndexEventArgs(playerIndex));
        }


        /// <summary>
        /// Constructs a new menu entry with the specified text.
        /// </summary>
        public TouchMenuEntry(string text)
        {
            this.text = text;
        }


        /// <summary>
        /// Updates the menu entry.
        /// </summary>
        public virtual void Update(TouchMenuScreen screen, bool isSelected,
                                                 GameTime gameTime)
        {
            // Four units of fade per second, so selectionFade swings fully between 0 and 1 in a
            // quarter second; at 60 frames each frame moves it by about 0.067.
            float fadeSpeed = (float)gameTime.ElapsedGameTime.TotalSeconds * 4;

            // selectionFade is clamped to the range 0 to 1, so the pulse in Draw never grows past
            // its full strength and never goes negative.
            if (isSelected)
                selectionFade = Math.Min(selectionFade + fadeSpeed, 1);
            else
                selectionFade = Math.Max(selectionFade - fadeSpeed, 0);
        }


        /// <summary>
        /// Draws the menu entry. This can be overridden to customize the appearance.
        /// </summary>
        public virtual void Draw(TouchMenuScreen screen, bool isSelected,
                                               GameTime gameTime)
        {
            // Draw the selected entry in yellow, otherwise white.
            Color color = isSelected ? Color.Yellow : Color.White;

            // Pulsate the size of the selected menu entry.
            double time = gameTime.TotalGameTime.TotalSeconds;

            // Sin plus one keeps the pulse between 0 and 2 so the entry only ever grows; at six
            // radians per second one cycle takes about 1.05 seconds.
            float pulsate = (float)Math.Sin(time * 6) + 1;

            // At full selection the scale runs from 1.0 up to 1.1; an unselected entry with
            // selectionFade at 0 stays at exactly 1.
            float scale = 1 + pulsate * 0.05f * selectionFade;

            // Modify the alpha to fade text out during transitions.
            color *= screen.TransitionAlpha;

            // Draw text, centered on the middle of each line.
            ScreenManager screenManager = screen.ScreenManager;
            SpriteBatch spriteBatch = screenManager.SpriteBatch;
            BitmapFont font = screenManager.Font;

            // Entries without a texture draw nothing at all, not even their text.
            if (normalTexture != null)
            {
                Vector2 imagePos = position;

                // Scale is changed from the standard since it looked off.
                if (isSelected)
                {
                    // Moves the draw point to the texture centre and back by half the scaled size,
                    // so the image grows around its centre instead of its top-left corner. A 200
                    // by 60 image at scale 1.1 is shifted by -10 and -3.
                    imagePos += new Vector2(normalTexture.Width / 2, normalTexture.Height / 2);
                    imagePos.X -= normalTexture.Width * scale / 2;
                    imagePos.Y -= normalTexture.Height * scale / 2;
                }

                // TransitionAlpha is applied a second time here, on top of the color already
                // multiplied above, so the image fades faster than the text during transitions.
                spriteBatch.Draw(normalTexture, imagePos, null, color * screen.TransitionAlpha, 0f, Vector2.Zero, scale, SpriteEffects.None, 0);

                // Centres the text inside the texture bounds; it ignores the pulse scale, so the
                // text stays put while the image grows.
                Vector2 origin = new Vector2(
                    position.X + (normalTexture.Width - font.MeasureString(text).X) / 2,
                    position.Y + (normalTexture.Height - font.MeasureString(text).Y) / 2);
                origin.Y -= 2;
                font.DrawString(spriteBatch, text, origin, 1f, color);
            }
        }
        /// <summary>
        /// Returns 0 when no texture is set, so an entry without an image takes up no layout space.
        /// </summary>
        public virtual int GetHeight()
        {
            if (normalTexture != null) return normalTexture.Height;
            return 0;
        }
        public virtual int GetWidth()
        {
            if (normalTexture != null) return normalTexture.Width;
            return 0;
        }
    }
}
