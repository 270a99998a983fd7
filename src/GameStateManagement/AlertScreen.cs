/*
 * Shows a popup box that drops in from above the screen with a bounce tween and displays a message
 * with either Accept and Cancel buttons or one full-width button. In activity mode it instead
 * animates trailing dots and takes no input. LoadContent works out the box, message and button
 * positions, and a tween handler recomputes them at every step. Draw advances the tweens, so the
 * drop animation moves only while the screen is drawn. Menu select, left/right and taps on a
 * button raise Accepted or Cancelled and then call ExitScreen.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using NordeRix;
using Microsoft.Xna.Framework.Input.Touch;

namespace GameStateManagement
{
    /// <summary>
    /// A popup alert screen that displays a message and prompts
    /// the user to hit ok or cancel.
    /// </summary>
    class AlertScreen : GameScreen
    {
        #region Fields

        /// <summary>
        /// The box gets hPad extra pixels on each side; vertically it moves up by vPad and grows by
        /// hPad, which leaves 16 px above and 16 px below the text.
        /// </summary>
        const int hPad = 32;
        const int vPad = 16;
        /// <summary>
        /// Seconds in the current two-second dot cycle, used only in activity mode.
        /// </summary>
        float timer = 0f;

        /// <summary>
        /// Static, so it is loaded once and shared by every alert.
        /// </summary>
        static Texture2D gradientTexture;

        /// <summary>
        /// When true, no buttons are drawn and HandleInput ignores all input, so the owner has to
        /// close the alert.
        /// </summary>
        public bool ActivityAlert = false;
        public string Text = "";
        public string AcceptText = "Accept";
        public string CancelText = "Cancel";
        /// <summary>
        /// When true, Draw widens yesRect to the full box width, and taps on noRect are ignored.
        /// </summary>
        public bool SingleButton = false;
        /// <summary>
        /// Marks the highlighted button: menu select acts on it, and it is drawn pulsing in yellow.
        /// </summary>
        public bool YesSelected = true;

        private string message =  "";

        private Rectangle yesRect, noRect, alertSize;
        private Vector2 messagePosition;

        /// <summary>
        /// Tweens that have finished are removed in Draw.
        /// </summary>
        private List<XNATweener.Tweener> tweenerList = new List<XNATweener.Tweener>();

        /// <summary>
        /// Ramps from 0 to 1 over a quarter second in Draw, so the highlight's pulse fades in
        /// instead of starting at full size.
        /// </summary>
        float selectionFade;

        #endregion

        #region Events

        /// <summary>
        /// Event raised when the user selects ok on the message box. This
        /// event is not raised if the user cancels the message box.
        /// </summary>
        public event EventHandler<PlayerIndexEventArgs> Accepted;

        /// <summary>
        /// Event raised when the user selects cancel on the message box.
        /// </summary>
        public event EventHandler<PlayerIndexEventArgs> Cancelled;           
        #endregion

        #region Initialization

        /// <summary>
        /// Creates a popup alert showing the given message.
        /// </summary>
        public AlertScreen(string message)         
        {
            // Taps are the only gesture this screen asks for.
            this.EnabledGestures = GestureType.Tap;
            this.message = message;
            IsPopup = true;
            TransitionOnTime = TimeSpan.FromSeconds(0.2);
            TransitionOffTime = TimeSpan.FromSeconds(0.2);            

        }

        /// <summary>
        /// Loads graphics content for this screen.
        /// </summary>
        public override void LoadContent()
        {
            // The handler below captures this variable rather than its value, so it sees the size
            // measured later at 402.
            Vector2 messageSize = Vector2.Zero;

            //Each tweener has 2 methods that get invoked on position changed and on started, its quite handy to use the code below as an inline method
            XNATweener.PositionChangedHandler<float> xHandler = delegate(float newPos)
            {
                // Only the vertical position is animated, and the buttons and message are rebuilt
                // from it so they move with the box.
                alertSize.Y = (int)newPos;
                yesRect = new Rectangle(alertSize.X + 5, alertSize.Bottom + 5, alertSize.Width / 2 - 10, 50);
                noRect = new Rectangle(alertSize.X + alertSize.Width / 2 + 5, alertSize.Bottom + 5, alertSize.Width / 2 - 10, 50);                
                messagePosition = new Vector2(alertSize.X, alertSize.Y);
                messagePosition.X += (alertSize.Width - messageSize.X) / 2;
                messagePosition.Y += 16;
            };

            ContentManager content = ScreenManager.Game.Content;
            BitmapFont font = ScreenManager.Font;

            // This check loads the texture only for the first alert that is created.
            if (gradientTexture == null)
                gradientTexture = content.Load<Texture2D>("UI/Alert_background");

            messageSize = font.MeasureString(message);
            alertSize = new Rectangle(0, 0, (int)messageSize.X, (int)messageSize.Y);

            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);

            // The box is centred on the text size first and padded afterwards; for example, a 400
            // px message in a 960 px viewport gives X 280, then X 248 and width 464.
            alertSize.X = ((int)viewportSize.X - alertSize.Width) / 2;
            alertSize.Y = ((int)viewportSize.Y - alertSize.Height) / 2;

            alertSize.X -= hPad;
            alertSize.Width += hPad * 2;
            alertSize.Y -= vPad;
            alertSize.Height += hPad;

            messagePosition = new Vector2(alertSize.X, alertSize.Y);
            messagePosition.X += (alertSize.Width - messageSize.X) / 2;
            messagePosition.Y += 16;

            // Both buttons are 50 px tall, start 5 px below the box, and each take half its width
            // minus 10 px.
            yesRect = new Rectangle(alertSize.X + 5, alertSize.Bottom + 5, alertSize.Width / 2 - 10, 50);
            noRect = new Rectangle(alertSize.X + alertSize.Width / 2 + 5, alertSize.Bottom + 5, alertSize.Width / 2 - 10, 50);

            //create a tweener class set it to start at the top of the screen go to y pos and take 1.5 seconds 
            XNATweener.Tweener tweener = new XNATweener.Tweener((-alertSize.Height * 2), alertSize.Y, 1.5f, XNATweener.Bounce.EaseOut);

            //add our inline code to the tweener into the position changed event handler           
            tweener.PositionChanged += xHandler;

            tweener.Ended += delegate
            {
            };
            // Without this Add the tween would never be updated and the box would stay where it
            // was centred.
            tweenerList.Add(tweener);

        }



        #endregion

        #region Handle Input


        /// <summary>
        /// Responds to user input, accepting or cancelling the message box.
        /// </summary>
        public override void HandleInput(InputState input)
        {           
            // Each input branch below fills this through IsMenuSelect before the tap loop reads
            // it, so tap events carry the index from that call.
            PlayerIndex playerIndex;

            // A busy alert draws no buttons, so it takes no input; its owner closes it.
            if (ActivityAlert)
                return;

            if (SingleButton)
            {
                // With one button, select always accepts, and left/right do nothing.
                if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
                {
                    Helper.SoundPlayer.PlayMenuClickSound();
                    if (Accepted != null)
                        Accepted(this, new PlayerIndexEventArgs(playerIndex));
                    // Exit the message box.
                    ExitScreen();
                }
            }
            else
            {
                if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
                {
                    Helper.SoundPlayer.PlayMenuClickSound();
                    if (YesSelected)
                    {
                        // Raise the accepted event, then exit the message box.
                        if (Accepted != null)
                            Accepted(this, new PlayerIndexEventArgs(playerIndex));
                        ExitScreen();
                    }
                    else
                    {
                        if (Cancelled != null)
                            Cancelled(this, new PlayerIndexEventArgs(playerIndex));
                            ExitScreen();
                    }


                }
                else if (input.IsMenuLeft(ControllingPlayer) || input.IsMenuRight(ControllingPlayer))
                {
                    Helper.SoundPlayer.PlayMenuClickSound();
                    if (YesSelected)
                    {
                        YesSelected = false;
                    }
                    else
                    {
                        YesSelected = true;
                    }


                }
            }

            // Taps act directly on whichever button they land in, whatever is highlighted.
            foreach (GestureSample sample in input.Gestures)
            {
                if (sample.GestureType == GestureType.Tap)
                {
                    Point p = new Point((int)sample.Position.X, (int)sample.Position.Y);
                    if (yesRect.Contains(p))
                    {
                        Helper.SoundPlayer.PlayMenuClickSound();
                        YesSelected = true;
                        if (Accepted != null)
                            Accepted(this, new PlayerIndexEventArgs(playerIndex));
                        ExitScreen();
                    }
                    else if (noRect.Contains(p) && !SingleButton)
                    {
                        Helper.SoundPlayer.PlayMenuClickSound();
                        YesSelected = false;
                        if (Cancelled != null)
                            Cancelled(this, new PlayerIndexEventArgs(playerIndex));
                        ExitScreen();
                    }
                }
            }
        }
        #endregion


        #region Draw


        /// <summary>
        /// Draws the texture stretched over rect while its 2 px corners stay their true size: a
        /// full-height middle strip covers the top and bottom edges, four corner copies sit at the
        /// corners, and two side strips stretch only vertically.
        /// </summary>
        void DrawBox(SpriteBatch spriteBatch, Rectangle rect, Texture2D texture, Color color)
        {
            int MARGIN = 2;//texture margin
            spriteBatch.Draw(texture, new Rectangle(rect.X + MARGIN, rect.Y, rect.Width - MARGIN * 2, rect.Height), new Rectangle(MARGIN, 0, texture.Width - MARGIN * 2, texture.Height), color);
            spriteBatch.Draw(texture, new Rectangle(rect.X, rect.Y, MARGIN, MARGIN), new Rectangle(0, 0, MARGIN, MARGIN), color);
            spriteBatch.Draw(texture, new Rectangle(rect.X, rect.Y + MARGIN, MARGIN, rect.Height - MARGIN * 2), new Rectangle(0, MARGIN, MARGIN, texture.Height - MARGIN * 2), color);
            spriteBatch.Draw(texture, new Rectangle(rect.X + (rect.Width - MARGIN), rect.Y, MARGIN, MARGIN), new Rectangle(texture.Width - MARGIN, 0, MARGIN, MARGIN), color);
            spriteBatch.Draw(texture, new Rectangle(rect.X, rect.Y + (rect.Height - MARGIN), MARGIN, MARGIN), new Rectangle(0, texture.Height - MARGIN, MARGIN, MARGIN), color);
            spriteBatch.Draw(texture, new Rectangle(rect.X + (rect.Width - MARGIN), rect.Y + (rect.Height - MARGIN), MARGIN, MARGIN), new Rectangle(texture.Width - MARGIN, texture.Height - MARGIN, MARGIN, MARGIN), color);
            spriteBatch.Draw(texture, new Rectangle(rect.X + (rect.Width - MARGIN), rect.Y + MARGIN, MARGIN, rect.Height - MARGIN * 2), new Rectangle(texture.Width - MARGIN, MARGIN, MARGIN, texture.Height - MARGIN * 2), color);
        }

        /// <summary>
        /// Draws the message box.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            //run thought tweeners
            for (int i = 0; i < tweenerList.Count; i++)
            {
                // When a tween is removed, i is stepped back so the next tween, which slides into
                // this index, is not skipped.
                var tweener = tweenerList[i];
                tweener.Update(gameTime);
                if (tweener.HasEnded)
                {
                    tweenerList.Remove(tweener);
                    i--;
                }
            }

            if (SingleButton)
            {
                // This is redone on every frame because the tween handler keeps resetting yesRect
                // to half width.
                yesRect = new Rectangle(alertSize.X + 5, alertSize.Bottom + 5, alertSize.Width - 10, 50);
            }

            float fadeAmount = (float)gameTime.ElapsedGameTime.TotalSeconds * 4;

            selectionFade = Math.Min(selectionFade + fadeAmount, 1);

            double time = gameTime.TotalGameTime.TotalSeconds;

            // pulsate runs from 0 to 2, so scale runs from 1 up to 1.1 once selectionFade reaches
            // 1.
            float pulsate = (float)Math.Sin(time * 6) + 1;

            float scale = 1 + pulsate * 0.05f * selectionFade;

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            BitmapFont font = ScreenManager.Font;

            // Darken down any other screens that were drawn beneath the popup.
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);

            // Every element fades in and out with the screen transition.
            Color colour = Color.White * TransitionAlpha;

            spriteBatch.Begin();


            DrawBox(spriteBatch, alertSize, gradientTexture, colour);

            // The dots go on a copy, so the message and its centred position stay as they were
            // measured.
            string temp = message;

            if (ActivityAlert)
            {
                timer += (float)gameTime.ElapsedGameTime.TotalSeconds;

                // Over each two seconds it shows no dots for the first half second, then one, two
                // and three dots; the frame that reaches 2 resets the timer and shows none.
                if (timer >= 0.5f && timer < 1.0f)
                {
                    temp += ".";
                }
                else if (timer >= 1.0f && timer < 1.5f)
                {
                    temp += "..";
                }
                else if (timer >= 1.5f && timer < 2.0f)
                {
                    temp += "...";
                }
                else if (timer >= 2)
                {
                    timer = 0;
                }
            }
            font.DrawString(spriteBatch, temp, messagePosition, 1, colour);

            // Activity alerts show only the message, which matches HandleInput ignoring input for
            // them.
            if (!ActivityAlert)
            {
                DrawBox(spriteBatch, yesRect, gradientTexture, colour);
                // Center the text
                Vector2 size = font.MeasureString(AcceptText);
                Vector2 optionTextPos = new Vector2(yesRect.X, yesRect.Y);
                optionTextPos.X += (yesRect.Width - size.X) / 2f;
                optionTextPos.Y += (yesRect.Height - size.Y) / 2f;
                optionTextPos.Y -= 2; // correct for letters not starting right at the top!

                // The highlighted label pulses in yellow; the other is drawn at normal size in the
                // fade colour.
                if (YesSelected)//If selected
                {
                    font.DrawString(spriteBatch, AcceptText, optionTextPos, scale, Color.Yellow * TransitionAlpha);
                }
                else
                {
                    font.DrawString(spriteBatch, AcceptText, optionTextPos, 1, colour);
                }

                if (!SingleButton)
                {
                    DrawBox(spriteBatch, noRect, gradientTexture, colour);
                    // Center the text
                    size = font.MeasureString(CancelText);                    
                    optionTextPos = new Vector2(noRect.X, noRect.Y);                    
                    optionTextPos.X += (noRect.Width - size.X) / 2f;
                    optionTextPos.Y += (noRect.Height - size.Y) / 2f;
                    optionTextPos.Y -= 2; // correct for letters not starting right at the top!

                    if (!YesSelected)//if selected
                    {
                        font.DrawString(spriteBatch, CancelText, optionTextPos, scale, Color.Yellow * TransitionAlpha);
                    }
                    else
                    {
                        font.DrawString(spriteBatch, CancelText, optionTextPos, 1, colour);
                    }



                }
            }

            spriteBatch.End();
        }


        #endregion
    }
}
