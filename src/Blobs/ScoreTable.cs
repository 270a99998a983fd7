/*
 * Draws one ranked high-score table inside a rectangle: an optional framed background, a centered
 * title and mode line, then up to ten rows of rank, name and score in three columns. Owners can
 * replace the public scores list, error text and loading flag at any time, or move frame, and the
 * next Draw uses the new values. When the list is empty, the error text is centered instead, with
 * dots animated after it while loading is set. Update does nothing, so all timing lives in Draw.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using NordeRix;
using Helper;

namespace Blobs
{
	public class ScoreTable
	{
		//bg
		Texture2D background;
		
		BitmapFont font;
		
		public Rectangle frame;
		/// <summary>
		/// Rank shown beside the first row. Each later row counts up from it, so the list is
		/// numbered 1, 2, 3 and so on.
		/// </summary>
		int index = 1;
		/// <summary>
		/// An empty title or mode means that line is skipped in Draw.
		/// </summary>
		String title = "";
		String mode = "";
		
		/// <summary>
		/// Shown centered when scores is empty. When loading is also set, dots are animated after
		/// it.
		/// </summary>
		public String error = "No scores found!";
		public bool loading = false;
		/// <summary>
		/// Seconds accumulated by Draw for the dot animation. It is reset to 0 once it reaches 2.
		/// </summary>
		float timer;
		int timecounter;
		
		/// <summary>
		/// Draw reads Count directly and draws rows in list order, so the caller supplies a list
		/// already in the order to display.
		/// </summary>
		public List<Score> scores;
		/// <summary>
		/// The overloads differ only in whether title and mode are set. Any omitted ones stay empty
		/// and are not drawn.
		/// </summary>
		public ScoreTable(Rectangle frame, List<Score> scores, Texture2D background, BitmapFont font)
		{
			this.frame = frame;
			this.scores = scores;
			this.background = background;
			this.font = font;
		}
		
		public ScoreTable(Rectangle frame, List<Score> scores, Texture2D background, BitmapFont font, String title)
		{
			this.frame = frame;
			this.scores = scores;
			this.background = background;
			this.font = font;
			this.title = title;
		}
		
		
		public ScoreTable(Rectangle frame, List<Score> scores, Texture2D background, BitmapFont font, String title, String mode)
		{
			this.frame = frame;
			this.scores = scores;
			this.background = background;
			this.font = font;
			this.title = title;
			this.mode = mode;
		}
		
		public void Update(GameTime gametime)
		{
		}

		//Draws box using the texture given.  Used for making gui menu, buttons, etc.
		void DrawBox(SpriteBatch spriteBatch, Rectangle rect, Texture2D texture, Color color)
		{
			// Nine-slice draw: the texture's 2-pixel border stays 2 pixels on screen, edges
			// stretch along one axis and the center stretches both ways, so a frame of any size
			// keeps sharp borders. The source rectangles assume the texture and rect are each at
			// least 4 pixels on a side.
			int borderWidth = 2;
			
			// Draw middle of Rectangle
		    spriteBatch.Draw(texture,
					new Rectangle(rect.X + borderWidth,
								  rect.Y + borderWidth,
								  rect.Width - borderWidth * 2,
								  rect.Height - borderWidth * 2),
					new Rectangle(borderWidth, 
								  borderWidth, 
								  texture.Width - borderWidth * 2, 
								  texture.Height - borderWidth * 2),
					color);
		    // Top edge, stretched horizontally only, at full border height.
		    spriteBatch.Draw(texture,
					new Rectangle(rect.X + borderWidth,
								  rect.Y,
								  rect.Width - borderWidth * 2,
								  borderWidth),
					new Rectangle(borderWidth, 
								  0, 
								  texture.Width - borderWidth * 2,
								  borderWidth),
					color);
		    // Bottom edge, taken from the texture's last two rows.
		    spriteBatch.Draw(texture,
					new Rectangle(rect.X + borderWidth,
								  rect.Bottom - borderWidth,
								  rect.Width - borderWidth * 2,
								  borderWidth),
					new Rectangle(borderWidth,
								  texture.Height - borderWidth,
								  texture.Width - borderWidth * 2,
								  borderWidth),
					color);
		    // Corners are copied as 2x2 blocks without scaling. No two pieces overlap, so the
		    // order of the nine draws does not change the result.
		    spriteBatch.Draw(texture,
					new Rectangle(rect.X,
								  rect.Y,
								  borderWidth,
								  borderWidth),
					new Rectangle(0,
								  0,
								  borderWidth,
								  borderWidth),
					color);
		    // Left edge, stretched vertically only. The matching right edge is the last draw.
		    spriteBatch.Draw(texture,
					new Rectangle(rect.X,
								  rect.Y + borderWidth,
								  borderWidth,
								  rect.Height - borderWidth * 2),
					new Rectangle(0,
								  borderWidth,
								  borderWidth,
								  texture.Height - borderWidth * 2),
					color);
		    spriteBatch.Draw(texture,
					new Rectangle(rect.X + (rect.Width - borderWidth),
								  rect.Y,
								  borderWidth,
								  borderWidth),
					new Rectangle(texture.Width - borderWidth,
								  0,
								  borderWidth,
								  borderWidth),
					color);
		    spriteBatch.Draw(texture,
					new Rectangle(rect.X,
								  rect.Y + (rect.Height - borderWidth),
								  borderWidth,
								  borderWidth),
					new Rectangle(0, 
								  texture.Height - borderWidth, 
								  borderWidth,
								  borderWidth),
					color);
		    spriteBatch.Draw(texture,
					new Rectangle(rect.X + (rect.Width - borderWidth),
								  rect.Y + (rect.Height - borderWidth),
								  borderWidth,
								  borderWidth),
					new Rectangle(texture.Width - borderWidth,
								  texture.Height - borderWidth,
								  borderWidth,
								  borderWidth),
					color);
		    spriteBatch.Draw(texture,
					new Rectangle(rect.X + (rect.Width - borderWidth),
								  rect.Y + borderWidth,
								  borderWidth,
								  rect.Height - borderWidth * 2),
					new Rectangle(texture.Width - borderWidth,
								  borderWidth,
								  borderWidth,
								  texture.Height - borderWidth * 2),
					color);
		}

		//Drawing
		public void Draw(GameTime gameTime, SpriteBatch sptiteBatch)
		{
			
				// With no background texture, only the text is drawn.
				if(background!=null)
				{
					DrawBox (sptiteBatch, frame, background, Color.White);
				}
				
				// Columns are laid out in tenths of the frame: rank is centered in the first two
				// tenths, name in tenths 1 to 9, and score in the last two. A 512-pixel frame
				// gives 51-pixel tenths.
				int defaultWidth = frame.Width/10;
				// The default top vertically centers a block of 10*LineSpacing+10 pixels. With
				// LineSpacing 30 and a 460-pixel frame, (460-310)/2 = 75, so rows start 75 pixels
				// below frame.Y.
				int top = frame.Y + ((frame.Height - (10*font.LineSpacing + 10))/2) ;
				int num = index;
				
				Vector2 titleMeasure = font.MeasureString(title);
				// The title sits 5 pixels below the frame top, centered horizontally. The row
				// block is then re-centered in the space below it.
				if(title!="")
				{
					Vector2 tempPos = new Vector2(frame.X, frame.Y+5);
					tempPos.X += (frame.Width-titleMeasure.X)/2;
					
					font.DrawString(sptiteBatch, title, tempPos, 1, Color.White);
					
					top = (int)tempPos.Y + font.LineSpacing;
					top += (frame.Bottom - top - (10*font.LineSpacing + 10))/2 ;
				}
				
				// Mode is drawn one line below the title position even when there is no title. It
				// sets top to 15 pixels below its own line, replacing the centering computed
				// above.
				if(mode!="")
				{
					Vector2 modeSize = font.MeasureString(mode);
					Vector2 tempPos = new Vector2(frame.X, frame.Y+5 + font.LineSpacing);
					tempPos.X += (frame.Width-modeSize.X)/2;
					
					font.DrawString(sptiteBatch, mode, tempPos, 1, Color.White);
					
					top = (int)tempPos.Y + font.LineSpacing + 15;
				}
				
				if(scores.Count>0)
				{
					
					int i=0;
					
					// num keeps counting up from index, and the loop stops after ten rows, so
					// longer lists show only their first ten entries.
					foreach(Score score in scores)
					{
						
						//number
						int left = frame.X;
						Vector2 insideSize = font.MeasureString(num+"");
						Vector2 tempPos = new Vector2(frame.X,top);
						// Each cell is centered in its column by offsetting it by half the spare
						// width. Text wider than the column gets a negative offset and extends to
						// the left.
						tempPos.X += (defaultWidth*2-insideSize.X)/2;
						
						
						font.DrawString(sptiteBatch, num+"", tempPos, 1, Color.White);
						
						
						//name
						
						insideSize = font.MeasureString(score.name);
						tempPos.X = frame.X + defaultWidth;
						tempPos.X += (defaultWidth*8-insideSize.X)/2;
						
						
						font.DrawString(sptiteBatch, score.name, tempPos, 1, Color.White);
						
						
						//score
						
						insideSize = font.MeasureString(score.score+"");
						tempPos.X = frame.X + defaultWidth*8;
						tempPos.X += (defaultWidth*2-insideSize.X)/2;
						
						
						font.DrawString(sptiteBatch, score.score+"", tempPos, 1, Color.White);
						
						
						num++;
						// Row pitch is one line plus 10 pixels.
						top+= font.LineSpacing + 10;
						
						i += 1;
						if(i>= 10)
							break;
						
					}
				}
				else
				{
					// Empty list: the error text is centered both ways in the frame.
					Vector2 errorSize = font.MeasureString(error);
					Vector2 tempPos = new Vector2(frame.X,frame.Y);
					tempPos.X += (frame.Width-errorSize.X)/2;
					tempPos.Y += (frame.Height-errorSize.Y)/2;
					
					font.DrawString(sptiteBatch, error, tempPos, 1, Color.White);
					
					if(loading)
					{
						string dotString = "";
						// The animation is advanced by Draw's gameTime, so it only moves while the
						// table is being drawn.
						timer += (float)gameTime.ElapsedGameTime.TotalSeconds;
						timecounter += (int)timer;
						
						// Dots grow every half second: at 0.5 s one, at 1 s two, at 1.5 s three.
						// At 2 s the timer resets, so no dots show until it reaches 0.5 s again.
						if(timer>= .5f && timer < 1)
							dotString = ".";
						else if(timer>= 1 && timer < 1.5f)
							dotString = "..";
						else if(timer>= 1.5f && timer < 2)
							dotString = "...";
						else if(timer>= 2)
						{
							dotString = "";
							timer = 0;
						}
						// The dots are placed just past the end of the error text, so the centered
						// text does not shift as they appear.
						tempPos.X += errorSize.X;
						font.DrawString(sptiteBatch, dotString, tempPos, 1, Color.White);
					}
				}
		}
	}
}
