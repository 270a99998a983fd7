/*
 * Shows a popup box for entering a string of at most numberOfChars characters, with a back/clear
 * button on the left and a next/keyboard button on the right. LoadContent sizes and centres the
 * box and starts a tween that drops it in from above. Draw advances that tween, and HandleInput
 * ignores all input until it ends. Typing goes through a TextInputDialog held in a static field,
 * which HandleInput polls and copies into newText on OK. Draw stores the button rectangles that
 * HandleInput hit-tests on the next frame. Accepting raises Accepted and exits; back clears
 * non-empty text first and cancels only when the text is already empty.
 */
using System;
using System.Collections.Generic;

using Sce.PlayStation.Core.Environment;
using Microsoft.Xna.Framework;
using XNATweener;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using NordeRix;

namespace GameStateManagement
{
	//This is an arcade style txt entering screen

	class ArcadeTextInput : GameScreen
	{
		/// <summary>
		/// Usage text drawn one line above the entry area, only when showMessage is true.
		/// </summary>
		string message;
        /// <summary>
        /// Static, so it is loaded once and shared by every instance of this screen.
        /// </summary>
        static Texture2D backgroundTexture;

		/// <summary>
		/// While this list holds any tween, HandleInput returns at once; Draw removes each tween
		/// when it ends.
		/// </summary>
		List<Tweener> tweenerList = new List<Tweener>();

		/// <summary>
		/// Ramped towards 1 by Update.
		/// </summary>
		float selectionFade;
		
		/// <summary>
		/// Raised with the entered text when the user accepts a non-empty entry.
		/// </summary>
		public event Action<string> Accepted;
        /// <summary>
        /// Raised only when back is chosen while the text is already empty.
        /// </summary>
        public event Action Cancelled;

        //Cross or Circle
        bool xIsPressed = false;
        /// <summary>
        /// These flags record that a button is held, so a press counts once, on the frame it is
        /// released.
        /// </summary>
        bool oIsPressed = false;
		/// <summary>
		/// Current entry; the empty string means nothing typed and switches the button labels to
		/// "cancel" and "keyboard".
		/// </summary>
		public string newText = "";
        
		string backText = "cancel";
        string nextText = "next";

        bool showMessage = false;

        

		/// <summary>
		/// Constructor passes in some text and a number of chars it can hold
		/// </summary>
		/// <param name="message"></param>
		/// <param name="numberOfChars"></param>
		public ArcadeTextInput(string message, int numberOfChars, bool reize = true) : this(message, true, numberOfChars,reize) {

		}

		/// <summary>
		/// Onluy need to call this constructor if you don't want any usage text given
		/// </summary>
		/// <param name="numberOfChars"></param>
		public ArcadeTextInput(int numberOfChars, bool reize = true) : this("", false, numberOfChars, reize) {
		}

		/// <summary>
		/// If useage is false, then we don't show the message
		/// </summary>
		/// <param name="message"></param>
		/// <param name="includeUsageText"></param>
		public ArcadeTextInput(string message, bool includeUsageText, int numberOfChars, bool reize = true) {
			// Only taps are enabled, so every gesture HandleInput reads is a tap.
			EnabledGestures = GestureType.Tap;
			this.message = message;
			this.showMessage = includeUsageText;
			
			this.IsPopup = true;
			// Caps the text copied back from the dialog and, when resizing, sets the box width in
			// character cells.
			this.numberOfChars = numberOfChars;
			this.reizeToLimit = reize;

			// The screen fades in and out over 0.2 seconds each way.
			this.TransitionOnTime = TimeSpan.FromSeconds(0.2);
			this.TransitionOffTime = TimeSpan.FromSeconds(0.2);
            // The dialog field is static, so this drops any reference left by an earlier instance
            // and the first ShowKeyboard here builds a new dialog.
            dialog = null;
        }

        /// <summary>
        /// Opens the dialog seeded with the current text, creating it first if needed.
        /// </summary>
        void ShowKeyboard()
        {
            if (dialog == null)
            {
                dialog = new TextInputDialog();                
            }
            // A running dialog is left alone rather than reopened.
            if (dialog.State != CommonDialogState.Running)
            {
                dialog.Text = newText;
                dialog.Open();
            }
        }

        /// <summary>
        /// Disposing and nulling the dialog makes HandleInput stop polling it, and the next
        /// ShowKeyboard builds a fresh one.
        /// </summary>
        void HideKeyboard()
        {
            if (dialog != null)
            {
                dialog.Dispose();
                dialog = null;
            }
        }
        static TextInputDialog dialog = null;
		public override void LoadContent() {
			ContentManager content = ScreenManager.Game.Content;
            // Loaded only on the first LoadContent of any instance, since the field is static.
            if(backgroundTexture==null)backgroundTexture=content.Load<Texture2D>("UI/Alert_background");
			Viewport port = ScreenManager.GraphicsDevice.Viewport;
			Vector2 viewPortSize = new Vector2(port.Width, port.Height);

			BitmapFont font = ScreenManager.Font;

			// The entry area is TextBoxWidth per character. With resizing off or fewer than 12
			// characters it is 12 cells wide: with the defaults, 12 * 45 = 540 by 45 pixels.
			Vector2 temp = new Vector2(TextBoxWidth * numberOfChars, TextBoxHeight);
			if(!reizeToLimit || numberOfChars < 12) {
				temp = new Vector2(TextBoxWidth * 12, TextBoxHeight);
			}
            // Centres the entry area in the viewport; the Y value is the tween's target.
            textOffSet = (viewPortSize - temp) / 2;
			// Drops the area from Y = -100 to its centred Y over 1.5 seconds with a bounce.
			Tweener tweener = new Tweener(-100, textOffSet.Y, 1.5f, Bounce.EaseOut);
			// Each step rebuilds bgRect's Y and height from the new offset the same way as below,
			// leaving X and width as set further down.
			tweener.PositionChanged += (newPos) => {
				textOffSet.Y = newPos;
				bgRect.Y = (int)textOffSet.Y - 10;
				bgRect.Height = (int)temp.Y + 25;
				if(showMessage) {
					bgRect.Y -= font.LineSpacing + 10;
					bgRect.Height += font.LineSpacing + 10;
				}
			};
			tweener.Ended += () => {
			};
			// Input stays blocked until Draw sees this tween end.
			tweenerList.Add(tweener);

			Vector2 messageSize = font.MeasureString(message);
			
			// Pads the entry area by 15 pixels on each side, 10 above and 15 below.
			bgRect = new Rectangle((int)textOffSet.X-15, (int)textOffSet.Y-10, (int)temp.X+30, (int)temp.Y+25);
			// A message wider than the padded area widens the box to the message plus 30 pixels
			// and recentres it horizontally.
			if(messageSize.X >= bgRect.Width-30) {
				//set the background the the size of the message string
				bgRect.Width = (int)messageSize.X + 30;
				//update the offset so we always draw centrally
				textOffSet.X = (viewPortSize.X - messageSize.X) / 2; 
				bgRect = new Rectangle((int)textOffSet.X - 15, ((int)textOffSet.Y) - 10, (int)messageSize.X + 30, (int)temp.Y + 25);
			}
			// Grows the box upward by one line plus 10 pixels to hold the usage text.
			if(showMessage) {
				bgRect.Y -= font.LineSpacing + 10;
				bgRect.Height += font.LineSpacing + 10;
			}

		}

		/// <summary>
		/// Closes any open keyboard, hands the text to Accepted, then exits the screen.
		/// </summary>
		void EndSelected() {
			HideKeyboard();
			if(Accepted != null) {
				Accepted(newText);
			}
			ExitScreen();
		}

		public override void HandleInput(InputState input) {
			// No input is handled during the drop-in animation.
			if(tweenerList.Count > 0) return;
            if (dialog != null)
            {
                // When the dialog finishes, OK keeps the typed text; any other result keeps the
                // old text. In both cases the dialog is disposed.
                if(dialog.State == CommonDialogState.Finished)
                {
                    if (dialog.Result == CommonDialogResult.OK)
                    {
                        newText = dialog.Text;
                        // Over-long input is cut to the limit: with numberOfChars 3, "ABCDE"
                        // becomes "ABC".
                        if (newText.Length > numberOfChars) newText = newText.Substring(0, numberOfChars);
                    }

                    HideKeyboard();
                }
            }
			bool touchIsDown = false;
			bool touchIsBackPressed = false;
			foreach(GestureSample gesture in input.Gestures) {
				Point touch = new Point((int)gesture.Position.X, (int)gesture.Position.Y);
				if(gesture.GestureType == GestureType.Tap) {

					// nextRect and backRect are the rectangles laid out by the last Draw call.
					if(nextRect.Contains(touch)) {
                        Helper.SoundPlayer.PlayMenuClickSound();
						touchIsDown = true;
                        nextSelected = true;
                    
					} else if(backRect.Contains(touch)) {
                        Helper.SoundPlayer.PlayMenuClickSound();
                        touchIsBackPressed = true;
                        nextSelected = false;
					} else if(bgRect.Contains(touch)) {
                        Helper.SoundPlayer.PlayMenuClickSound();
						ShowKeyboard();
					}
				}          
			}

            bool selected = false;
            bool backPressed = false;            
            // With no controlling player, player 0's keyboard and gamepad are read.
            int playerIndex = 0;
            if (ControllingPlayer.HasValue)
            {
                playerIndex = (int)ControllingPlayer.Value;
            }
            KeyboardState keyboardState = input.CurrentKeyboardStates[playerIndex];
            GamePadState currentGamePadState = input.CurrentGamePadStates[playerIndex];

            //Toggle button presses - keeps it consistant with the playstation feel            
            bool isCrossPressed = false;
            // Cross is A, Enter or Space. It registers on release: the frame the button goes up
            // after being held sets isCrossPressed.
            if (ButtonState.Pressed == currentGamePadState.Buttons.A || keyboardState.IsKeyDown(Keys.Enter) || keyboardState.IsKeyDown(Keys.Space))
            {
                xIsPressed = true;
            }
            else
            {
                if (xIsPressed)
                {
                    xIsPressed = false;
                    isCrossPressed = true;
                }
            }

            bool isCirclePressed = false;
            // Circle is B or Escape, with the same release-edge logic.
            if (ButtonState.Pressed == currentGamePadState.Buttons.B || keyboardState.IsKeyDown(Keys.Escape))
            {
                oIsPressed = true;
            }
            else
            {
                if (oIsPressed)
                {
                    oIsPressed = false;
                    isCirclePressed = true;
                }
            }

            // Accept fires when cross is released on next while circle is not held, or when next
            // is tapped.
            if ((isCrossPressed && !oIsPressed && nextSelected) || touchIsDown)
            {
                Helper.SoundPlayer.PlayMenuClickSound();
                // With nothing typed, next opens the keyboard instead of accepting an empty
                // string.
                if (newText == "")
                {
                    ShowKeyboard();                            
                }
                else {
                    EndSelected();
                }
            }
            else if ((isCirclePressed && !xIsPressed) || (isCrossPressed && !nextSelected) || touchIsBackPressed)
            {
                // Back fires when circle is released while cross is not held, when cross is
                // released on back, or when back is tapped.
                Helper.SoundPlayer.PlayMenuClickSound();

                HideKeyboard();
                // The first back clears the text; only a back on empty text cancels and exits.
                if (newText != "")
                {
                    newText = "";
                }
                else
                {
                    if (Cancelled != null) Cancelled();
                    ExitScreen();
                }  
            }
            else if (input.IsMenuLeft(ControllingPlayer) || input.IsMenuRight(ControllingPlayer))
            {                
                // Left or right moves the highlight between the two buttons.
                nextSelected = !nextSelected;
            }
		}

		public virtual void Update(MenuScreen screen, bool isSelected, GameTime gameTime) {
			// Rises by 4 per second, so it reaches its cap of 1 after 0.25 seconds.
			float fadeAmount = (float)gameTime.ElapsedGameTime.TotalSeconds * 4;
			selectionFade = Math.Min(selectionFade + fadeAmount, 1);
		}

        /// <summary>
        /// Draws texture stretched over rect, keeping a 2-pixel frame. The centre strip spans the
        /// full height, and the corners and side edges come from the texture's 2-pixel border.
        /// </summary>
        private void DrawBox(SpriteBatch spriteBatch, Rectangle rect,Texture2D texture,Color color)
        {
            int size = 2;            
                        
            spriteBatch.Draw(texture,
                new Rectangle(rect.X + size, rect.Y,rect.Width-(size*2), rect.Height),
                new Rectangle(size,0, texture.Width - size*2, texture.Height),
                color);

            // Top left
            spriteBatch.Draw(texture,
                new Rectangle(rect.X, rect.Y, size, size),
                new Rectangle(0, 0, size, size),
                color);

            // Left
            spriteBatch.Draw(texture,
                new Rectangle(rect.X, rect.Y + size, size, rect.Height - size * 2),
                new Rectangle(0, size, size, size),
                color);
            
            // Top right
            spriteBatch.Draw(texture,
                new Rectangle(rect.X + (rect.Width - size), rect.Y, size, size),
                new Rectangle(texture.Width-size, 0, size, size),
                color);
            
            // Bottom left
            spriteBatch.Draw(texture,
                new Rectangle(rect.X, rect.Y + (rect.Height - size), size, size),
                new Rectangle(0, texture.Height - size, size, size),
                color);
            
            // Bottom right
            spriteBatch.Draw(texture,
                new Rectangle(rect.X + (rect.Width - size), rect.Y + (rect.Height - size), size, size),
                new Rectangle(texture.Width - size, texture.Height - size, size, size),
                color);

            // Right
            spriteBatch.Draw(texture,
                new Rectangle(rect.X + (rect.Width - size), rect.Y + size, size, rect.Height - size * 2),
                new Rectangle(texture.Width - size, size, size, size),
                color);

        }
		

		/// <summary>
		/// Advances the tweens, then draws the box, both buttons, the optional message and the
		/// text.
		/// </summary>
		public override void Draw(GameTime gameTime) {
			// Tweens advance here, so the drop-in runs at draw rate and input unlocks once it
			// ends.
			for(int i = 0; i < tweenerList.Count; i++) {
				Tweener tweener = tweenerList[i];
				tweener.Update(gameTime);
				if(tweener.HasEnded) {
					tweenerList.Remove(tweener);
					// Stepping back after a removal keeps the next tween from being skipped.
					i--;
				}
			}
			SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
			BitmapFont font = ScreenManager.Font;

			// Darken down the other menu screens.
			ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2.0f / 3);

			// Everything drawn fades with the screen transition.
			Color baseColor = Color.White * TransitionAlpha;

			double timer = gameTime.TotalGameTime.TotalSeconds;
			// Ranges from 0 to 2, so the highlighted label's scale swings between 1 and 1.18.
			float pulsate = (float)Math.Sin(timer * 6) + 1;

			float scale = 1f + pulsate * 0.09f;

			spriteBatch.Begin();
			// Holds the box size and is used only to centre the message inside the box.
			Vector2 viewPortSize = new Vector2(bgRect.Width,bgRect.Height);


            DrawBox(spriteBatch,bgRect, backgroundTexture, baseColor);
						

            string actualBackText = backText;
            if (newText != "")
            {
                actualBackText = "clear";
            }

			// Left half of the area just under the box, 50 pixels tall; saved for tap tests in
			// HandleInput.
			backRect = new Rectangle(bgRect.X+5, bgRect.Bottom+5, bgRect.Width/2-10, 50);
            DrawBox(spriteBatch, backRect, backgroundTexture, baseColor);
            

            Vector2 backTextSize = font.MeasureString(actualBackText);
            Vector2 backOffset = new Vector2(backRect.X, backRect.Y);
			// Centres the label in its button, then lifts it 2 pixels.
			backOffset.X += (backRect.Width - backTextSize.X) / 2;
			backOffset.Y += (backRect.Height - backTextSize.Y) / 2;
            backOffset.Y -= 2;
            // The highlighted button's label pulses in yellow; the other stays plain.
            if (!nextSelected)
            {
                Color pulseColor = Color.Yellow * TransitionAlpha;
                font.DrawString(spriteBatch, actualBackText, backOffset, scale, pulseColor);
            }
            else
            {
                font.DrawString(spriteBatch, actualBackText, backOffset, 1f, baseColor);
            }

            string actualNextText = nextText;
            // With nothing typed, the right button reads "keyboard", matching what accepting then
            // does.
            if (newText == "")
            {
                actualNextText = "keyboard";
            }
            // Same width as the back button, aligned to the box's right edge 5 pixels in.
            nextRect = new Rectangle(bgRect.Right - backRect.Width - 5, bgRect.Bottom + 5, backRect.Width, 50);
            DrawBox(spriteBatch, nextRect, backgroundTexture, baseColor);

            backTextSize = font.MeasureString(actualNextText);
            backOffset = new Vector2(nextRect.X, nextRect.Y);
            backOffset.X += (nextRect.Width - backTextSize.X) / 2;
            backOffset.Y += (nextRect.Height - backTextSize.Y) / 2;
            backOffset.Y -= 2;
            if (nextSelected)
            {
                Color pulseColor = Color.Yellow * TransitionAlpha;

                font.DrawString(spriteBatch, actualNextText, backOffset, scale, pulseColor);
            }
            else
            {
                font.DrawString(spriteBatch, actualNextText, backOffset, 1f, baseColor);
            }

			if(showMessage) {
				// Centres the message horizontally within the box and puts it one line above the
				// entry area.
				Vector2 titleOffset = (viewPortSize - font.MeasureString(message))/2;
				titleOffset.Y = textOffSet.Y;
				titleOffset.Y -= font.LineSpacing;
				titleOffset.X += bgRect.X;
				font.DrawString(spriteBatch, message, titleOffset, 1, baseColor);
			}
            
            // An underscore stands in for the text while nothing is typed.
            string actualText = "_";
            if (newText != "")
            {
                actualText = newText;
            }

            Vector2 textSize = font.MeasureString(actualText);
			Vector2 offset = new Vector2(TextBoxWidth, TextBoxHeight);
			// Vertical position centres the text within one TextBoxHeight cell below textOffSet.Y;
			// horizontally it is centred in the box.
			Vector2 textPosition = (offset - textSize) / 2;
			textPosition.Y += textOffSet.Y;
			textPosition.X = bgRect.X + (bgRect.Width - textSize.X)/2;


            // The placeholder blinks, toggling visibility every 750 milliseconds.
            if (newText == "")
            {
                flashTimer += gameTime.ElapsedGameTime.TotalMilliseconds;
                if (flashTimer > 750)
                {
                    flashTimer = 0f;
                    drawText = !drawText;
                }
                if(drawText)font.DrawString(spriteBatch, actualText, textPosition, 1f, baseColor);
            }
            else
            {
                font.DrawString(spriteBatch, actualText, textPosition, 1f, baseColor);
            }

			spriteBatch.End();
		}
        /// <summary>
        /// Milliseconds since the placeholder last toggled.
        /// </summary>
        double flashTimer=0;
        bool drawText = true;
        Rectangle nextRect = new Rectangle(0, 0, 0, 0);
        Rectangle backRect = new Rectangle(0, 0, 0, 0);
        /// <summary>
        /// Next starts highlighted.
        /// </summary>
        bool nextSelected = true;
        /// <summary>
        /// Size in pixels of one character cell. These are public, so they must be set before
        /// LoadContent to affect the layout.
        /// </summary>
        public int TextBoxWidth = 45;
        public int TextBoxHeight = 45;
		/// <summary>
		/// Replaced by the constructor argument.
		/// </summary>
		int numberOfChars = 3;
        bool reizeToLimit = true;
		/// <summary>
		/// Top-left of the entry area; Y is driven by the drop-in tween.
		/// </summary>
		Vector2 textOffSet = Vector2.Zero;
		/// <summary>
		/// Background box; the button rectangles are laid out under it each Draw.
		/// </summary>
		Rectangle bgRect;
    }
}
