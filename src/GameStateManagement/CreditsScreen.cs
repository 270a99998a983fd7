/*
 * Shows a popup credits screen that fades the screen behind it nearly to black and draws a
 * yellow-tinted header image, centred yellow headings with white lines under them, a footer line
 * near the bottom and a back button in the top-left corner. LoadContent must run before Draw so
 * both textures exist. Draw lays text out top to bottom with a running y coordinate, and every
 * colour is scaled by TransitionAlpha so everything fades with the screen transition. HandleInput
 * closes the screen on a tap inside the back button's rectangle or on the menu cancel input.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using NordeRix;
using System;
using Microsoft.Xna.Framework.Input.Touch;

namespace GameStateManagement
{
    public class CreditsScreen : GameScreen
    {
        /// <summary>
        /// Static, so these two textures are shared by every CreditsScreen instance; LoadContent
        /// loads each one only while it is still null.
        /// </summary>
        static Texture2D creditsTexture;
        static Texture2D backTexture;

        /// <summary>
        /// Fixed 64x64 area at the top-left corner. Draw renders the back texture into it and
        /// HandleInput tests taps against it, so moving or resizing it changes both at once.
        /// </summary>
        Rectangle backRect = new Rectangle(0, 0, 64, 64);

        /// <summary>
        /// Constructor.
        /// </summary>
        public CreditsScreen()
        {
            // Only taps are requested, which is the single gesture type HandleInput acts on.
            EnabledGestures = GestureType.Tap;
            IsPopup = true;

            // Transitions in both directions last 0.2 seconds, and that time drives
            // TransitionAlpha, which Draw uses to fade the backdrop and the text.
            TransitionOnTime = TimeSpan.FromSeconds(0.2);
            TransitionOffTime = TimeSpan.FromSeconds(0.2);
        }
        public override void LoadContent()
        {
            if (backTexture == null)
                backTexture = ScreenManager.Game.Content.Load<Texture2D>("UI/back");
            if (creditsTexture == null)
                creditsTexture = ScreenManager.Game.Content.Load<Texture2D>("UI/MenuBtns/Credits_Menu_Btn");
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {   
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

#region Handle Input

        public override void HandleInput(InputState input)
        {
            // Look up inputs for the active player profile.
            PlayerIndex playerIndex;

            foreach(var gesture in input.Gestures)
            {
                switch (gesture.GestureType)
                {
                    case GestureType.Tap:
                        // The gesture position is truncated to whole pixels for
                        // Rectangle.Contains. For example, (63.9, 10) becomes (63, 10), which lies
                        // inside the 0..63 range of backRect.
                        Point tapPoint = new Point((int)gesture.Position.X, (int)gesture.Position.Y);
                        if(backRect.Contains(tapPoint))
                        {
                            ExitScreen();
                        }
                        break;
                    default:
                        //do nothing
                        break;
                }
            }

            // The cancel input closes the screen as well, independent of any tap.
            if (input.IsMenuCancel(null, out playerIndex))
            {
                ExitScreen();
            }  
        }
        #endregion
        /// <summary>
        /// Centres text horizontally in an area of the given size and uses yPos unchanged. The x
        /// position is (size.X - text width) / 2, so an 800-wide viewport and a 200-wide string
        /// give x = 300.
        /// </summary>
        public void DrawString(string text, int yPos, Vector2 size, BitmapFont font, SpriteBatch batch, Color color)
        {
            Vector2 stringSize = font.MeasureString(text);
            Vector2 drawPos = new Vector2((size.X - stringSize.X) / 2, yPos);
            font.DrawString(batch, text, drawPos, 1f, color);
        }
        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
            BitmapFont font = ScreenManager.Font;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);

             // Multiplying by 0.99 keeps the backdrop just short of fully black once the
             // transition completes.
             ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 0.99f);
            
            int yPosition = 10;
            Color drawColour = (Color.White * TransitionAlpha);
            SpriteBatch batch = ScreenManager.SpriteBatch;
            batch.Begin();

            //Image
            batch.Draw(creditsTexture, new Vector2((viewportSize.X - creditsTexture.Width)/2, 10), (Color.Yellow * TransitionAlpha));

            //heading
            yPosition = 10 + font.LineSpacing + font.LineSpacing + 10;
            // The first heading starts at 10 + 2 * LineSpacing + 10 to leave room for the image
            // drawn at y = 10. With a LineSpacing of 30, that puts it at y = 80.
            string heading = "Code and Design";
            DrawString(heading,yPosition,viewportSize,font,batch, Color.Yellow * TransitionAlpha);
            // Each heading and each line then moves the cursor down by LineSpacing + 10.
            yPosition += font.LineSpacing + 10;

            //main text
            string text = "Sam Porter";
            DrawString(text, yPosition, viewportSize, font, batch, drawColour);
            yPosition += font.LineSpacing + 10;

            heading = "Music";
            DrawString(heading,yPosition,viewportSize,font,batch, Color.Yellow * TransitionAlpha);
            yPosition += font.LineSpacing + 10;

            text = "Kevin Macleod - www.incompetech.com";
            DrawString(text, yPosition, viewportSize, font, batch, drawColour);
            yPosition += font.LineSpacing + 10;

            heading = "Technology";
            DrawString(heading,yPosition,viewportSize,font,batch, Color.Yellow * TransitionAlpha);
            yPosition += font.LineSpacing + 10;
            //main text
            
            text = "MonoGame - www.monogame.net";
            DrawString(text, yPosition, viewportSize, font, batch, drawColour);
            yPosition += font.LineSpacing + 10;

            text = "scoreoid - www.scoreoid.net";
            // This is the last line of the list, so the cursor does not advance after it.
            DrawString(text, yPosition, viewportSize, font, batch, drawColour);

            text = "www.samporter.example";
            // The footer is anchored to the bottom edge instead of following the list. With a
            // viewport height of 480 and a LineSpacing of 30, it lands at y = 445.
            yPosition = (int)viewportSize.Y - (font.LineSpacing + 5);
            DrawString(text, yPosition, viewportSize, font, batch, drawColour);

            // Drawn into backRect, the same area HandleInput tests taps against.
            batch.Draw(backTexture, backRect, drawColour);

            batch.End();
        }
    }
}
