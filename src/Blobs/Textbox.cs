/*
 * A rectangular text panel that draws an optional background texture and multi-line text with a
 * BitmapFont, aligning each line left, centre or right within its rect. Draw starts from a
 * vertically centred position and stacks lines one LineSpacing apart. DrawHalfLineSpacing starts
 * half a line above the rect's midpoint and stacks lines half a LineSpacing apart. Setting Flash
 * starts a timed flash in which the text alternates between its colour and FlashColour. The flash
 * runs on the frame time passed to the draw call, so it only progresses while the box is drawn.
 * Alpha applies to both colours.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using NordeRix;

namespace Blobs
{
	public class Textbox
	{
		protected Texture2D background;
		
		protected Alignment alignment = Alignment.Center;
		
		protected Rectangle rect;
	
		protected BitmapFont font;
		
		protected Color textColour;
		
		protected string text;
		
		//alpha value of the text, when fade in and fade out happen
		protected float alpha = 1;
		
		//flashing feedback
		protected Color flashColour = Color.Red;
		/// <summary>
		/// Milliseconds since the last colour toggle.
		/// </summary>
		protected float flashTimeCounter = 0;
		/// <summary>
		/// Milliseconds of flashing counted so far, added one whole interval at a time.
		/// </summary>
		protected float flashTimeElapsed = 0;
		protected float flashTime = 3000f;
		protected float flashTimeIntervals = 500f;
		/// <summary>
		/// true shows textColour, false shows flashColour.
		/// </summary>
		protected bool flashSate = true;
		protected bool flash = false;
		
		public Alignment Alignment
		{
			set
			{
				alignment = value;
			}
			
			get
			{
				return alignment;
			}
		}
		
		public float Alpha
		{
			get
			{
				return alpha;
			}
			
			set
			{
				alpha = value;
			}
		}
		
		public Rectangle Rect
		{
			get
			{
				return rect;
			}
			
			set
			{
				rect = value;
			}
		}
		
		public Color TextColour
		{
			get
			{
				return textColour;
			}
			
			set
			{
				textColour = value;
			}
		}
		
		public string Text
		{
			get
			{
				return text;
			}
			
			set
			{
				text = value;
			}
		}
		
		public Color FlashColour
		{
			get
			{
				return flashColour;
			}
			
			set
			{
				flashColour = value;
			}
		}
		
		public float FlashTime
		{
			get
			{
				return flashTime;
			}
			
			set
			{
				flashTime = value;
			}
		}
		
		public float FlashTimeIntervals
		{
			get
			{
				return flashTimeIntervals;
			}
			
			set
			{
				flashTimeIntervals = value;
			}
		}
		
		public bool Flash
		{
			get
			{
				return flash;
			}
			
			set
			{
				flash = value;
			}
		}
		
		public Textbox (Texture2D background, string text, Rectangle rect, Color textColour, BitmapFont font)
		{
			this.background = background;
			this.text = text;
			this.rect = rect;
			this.textColour = textColour;
			this.font = font;
			
		}
		
		/*
		 * Draws the textbox onto the screen
		 */ 
		public virtual void Draw(GameTime gameTime, SpriteBatch spriteBatch)
		{			
			Vector2 boxSize = new Vector2(rect.Width, rect.Height);
			
			// MeasureString gives the width of the whole text as one line, and its height is
			// always one line.
			Vector2 textSize = font.MeasureString(text);
			
			// Centres that measured block in the rect. For a 200x100 rect and 120x30 text, the
			// origin is offset by (40, 35).
			Vector2 position = (boxSize - textSize)/2;
			position.X += rect.X;
			position.Y += rect.Y;
			
			Rectangle textRect = new Rectangle((int)position.X - 32, (int)position.Y - 16,
				(int)textSize.X + 64, (int)textSize.Y + 32);
			
			
			if(background != null)
			{
				spriteBatch.Draw(background, rect, Color.White);
			
			}
			
			if(text != null)
			{
				// Each line is measured and placed on its own; only y carries over between lines.
				string[] txt = text.Split(new char[] {'\n'});
				
				float width = font.MeasureString(text).X;
				float height = font.MeasureString(text).Y/2;
				
				int x = (int)position.X;
				int y = (int)position.Y;
				
				// The flash timer advances once per frame, before any line is drawn, so every line
				// shows the same colour and flashing lasts FlashTime whatever the number of lines.
				if(flash)
				{
					flashTimeCounter += (float)gameTime.ElapsedGameTime.TotalMilliseconds;
					// Toggles at most once per frame. With 500 ms intervals and a 3000 ms
					// FlashTime, there are six toggles before flashing stops.
					if(flashTimeCounter >= flashTimeIntervals)
					{
						flashTimeElapsed += flashTimeCounter;
						flashTimeCounter = 0;
					
						if(flashSate)
						{
							flashSate = false;
						}
						else
						{
							flashSate = true;
						}
					}
					
					// When the total is reached, flashing stops and both counters reset, so
					// setting Flash again starts a full new cycle.
					if(flashTimeElapsed >= flashTime)
					{
						flash = false;
						flashTimeElapsed = 0;
						flashTimeCounter = 0;
					}
				}
				
				foreach(string str in txt)
				{
					x = rect.X;
					width = font.MeasureString(str).X;
					
					if(alignment == Alignment.Center)
					{
						// Centre offset: in a 200-wide rect, a 60-wide line starts 70 px right of
						// rect.X.
						x += (int)((rect.Width / 2) - (width/2));		
					}
					else if(alignment == Alignment.Right)
					{
						// Right alignment keeps a 5 px margin from the rect's right edge.
						x = rect.X + rect.Width - (int)(width) - 5;
					}
					else if(alignment == Alignment.Left)
					{
					}
				
					if(flash)
					{
						//draw
						if(flashSate)
						{
							font.DrawString(spriteBatch, str, new Vector2(x, y), 1, new Color(textColour, alpha));
						}
						else
						{
							font.DrawString(spriteBatch, str, new Vector2(x, y), 1, new Color(flashColour, alpha));
						}
					}
					else
					{
						font.DrawString(spriteBatch, str, new Vector2(x, y), 1, new Color(textColour, alpha));
					}	
					
					// The next line starts one full line height lower.
					y += font.LineSpacing;
				}
			}			
		}
		
		/*
		 * Draws the textbox onto the screen
		 */ 
		public virtual void DrawHalfLineSpacing(GameTime gameTime, SpriteBatch spriteBatch)
		{			

			Vector2 boxSize = new Vector2(rect.Width, rect.Height);
			
			Vector2 textSize = font.MeasureString(text);
			
			Vector2 position = (boxSize - textSize)/2;
			position.X += rect.X;
			position.Y += rect.Y;
			
			Rectangle textRect = new Rectangle((int)position.X - 32, (int)position.Y - 16,
				(int)textSize.X + 64, (int)textSize.Y + 32);
			
			
			if(background != null)
			{
				spriteBatch.Draw(background, rect, Color.White);
			
			}
			
			if(text != null)
			{
				string[] txt = text.Split(new char[] {'\n'});
				
				float width = font.MeasureString(text).X;
				float height = font.MeasureString(text).Y;
				
				int x = (int)position.X;
				int y = (int)position.Y;
				
				// This replaces the centred y. The first line starts half a line height above the
				// rect's vertical centre, whatever the number of lines.
				y = (rect.Center.Y) - ((int)font.MeasureString(text).Y/2);
				
				// The flash timer advances once per frame, before any line is drawn, so every line
				// shows the same colour and flashing lasts FlashTime whatever the number of lines.
				if(flash)
				{
					flashTimeCounter += (float)gameTime.ElapsedGameTime.TotalMilliseconds;
					if(flashTimeCounter >= flashTimeIntervals)
					{
						flashTimeElapsed += flashTimeCounter;
						flashTimeCounter = 0;
					
						if(flashSate)
						{
							flashSate = false;
						}
						else
						{
							flashSate = true;
						}
					}
					
					if(flashTimeElapsed >= flashTime)
					{
						flash = false;
						flashTimeElapsed = 0;
						flashTimeCounter = 0;
					}
				}
				
				foreach(string str in txt)
				{
					x = rect.X;
					width = font.MeasureString(str).X;
					int strHeight = (int)font.MeasureString(str).Y;
					
					if(alignment == Alignment.Center)
					{
						x += (int)((rect.Width / 2) - (width/2));		
					}
					else if(alignment == Alignment.Right)
					{
						x = rect.X + rect.Width - (int)(width) - 5;
					}
					else if(alignment == Alignment.Left)
					{
					}
				
					if(flash)
					{
						//draw
						if(flashSate)
						{
							font.DrawString(spriteBatch, str, new Vector2(x, y), 1, new Color(textColour, alpha));
						}
						else
						{
							font.DrawString(spriteBatch, str, new Vector2(x, y), 1, new Color(flashColour, alpha));
						}
					}
					else
					{
						font.DrawString(spriteBatch, str, new Vector2(x, y), 1, new Color(textColour, alpha));
					}	
					
					// Lines advance by half the line height, so with a LineHeight of 32,
					// consecutive lines start 16 px apart.
					y += font.LineSpacing /2;
				}
			}			
		}
	}
}
