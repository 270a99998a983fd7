/*
 * Represents one gem on a board grid and draws it with a SpriteBatch from a shared texture,
 * choosing among normal, shock, blink and glow source rectangles. The grid cell (ArrayX, ArrayY)
 * times the gem size gives a pixel position, which Draw adds to a board offset passed in each
 * frame. Each gem's blink timing runs inside Draw, while the shake offset and glow alpha live in
 * static fields that only UpdateStatic advances, so every gem shakes and pulses in step.
 * UpdateStatic must be called each frame for shake and glow to animate.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Blobs
{
	public class Gem
	{		
		/// <summary>
		/// Cell size in pixels. The grid setters and the constructor multiply by it, so cell (3, 2)
		/// maps to position (84, 56).
		/// </summary>
		private int	gemWidth = 28;
		private int	gemHeight = 28;
		private int	arrayX;
		private int arrayY;
		private bool selected = false;
		private bool canBeRemoved;
		
		private Texture2D texture;
		private Rectangle textureRect;
		private Rectangle shockRect;
		private Rectangle blinkRect;
		private Rectangle glowRect;
		
		private Color colour;
	 	
		private Vector2 position;
		
		private GemType type;
		
		//blinking
		private float blinkTimer = 0;
		private bool blink = false;
		
		//drop
		private bool drop = false; //drop critita
		
		//shake
		private bool shake = false;
		
		//static for synchronization
		private static Random rand = new Random();
		
		/// <summary>
		/// Shared white colour whose alpha, rebuilt by UpdateStatic, sets the glow pulse for every
		/// gem at once.
		/// </summary>
		private static Color aplhaColour = Color.White;
		
		//animation when something is removed
		private static int alphaValue = 1;
		/// <summary>
		/// alphaValue climbs from 1 in steps of 3 and reaches 256 after 85 calls. There the step
		/// flips sign, and it falls back until it passes 0.
		/// </summary>
		private static int fadeIncrement = 3;
		
		/// <summary>
		/// Shake offset in pixels. It steps by 0.3 per UpdateStatic call and reverses once it
		/// passes ±1, for example going 0.9, 1.2, then back to 0.9.
		/// </summary>
		private static float shakeValue = 0;
		private static float shakeIncrement = 0.3f;
						
		public int GemWidth
		{
			set
			{
				gemWidth = value;
				position = new Vector2(arrayX * gemWidth, arrayY * gemHeight);
			}
			
			get
			{
				return gemWidth;
			}
		}
		
		public int GemHeight
		{
			set
			{
				gemHeight = value;
				position = new Vector2(arrayX * gemWidth, arrayY * gemHeight);
			}
			
			get
			{
				return gemHeight;
			}
		}
		
		public int ArrayX
		{
			set
			{
				arrayX = value;
				position = new Vector2(arrayX * gemWidth, arrayY * gemHeight);
			}
			
			get
			{
				return arrayX;
			}
		}
		
		public int ArrayY
		{
			set
			{
				arrayY = value;
				position = new Vector2(arrayX * gemWidth, arrayY * gemHeight);
			}
			
			get
			{
				return arrayY;
			}
		}
	
		public bool Selected
		{
			set
			{
				selected = value;
			}
			
			get
			{
				return selected;
			}
		}

		public bool CanBeRemoved
		{
			set
			{
				canBeRemoved = value;
			}
			
			get
			{
				return canBeRemoved;
			}
		}
		
		public Texture2D Texture
		{
			set
			{
				texture = value;
			}
			
			get
			{
				return texture;
			}
		}
		
		public Rectangle TextureRect
		{
			set
			{
				textureRect = value;
			}
			
			get
			{
				return textureRect;
			}
		}
		
		public Rectangle ShockRect
		{
			set
			{
				shockRect = value;
			}
			
			get
			{
				return shockRect;
			}
		}
		
		public Rectangle BlinkRect
		{
			set
			{
				blinkRect = value;
			}
			
			get
			{
				return blinkRect;
			}
		}
		
		public Rectangle GlowRect
		{
			set
			{
				glowRect = value;
			}
			
			get
			{
				return glowRect;
			}
		}
		
		public Color Colour
		{
			set
			{
				colour = value;
			}
			
			get
			{
				return colour;
			}
		}
		
		/// <summary>
		/// Each grid or size setter rebuilds position, so a value assigned here holds only until
		/// one of those is set again.
		/// </summary>
		public Vector2 Position
		{
			set
			{
				position = value;
			}
			
			get
			{
				return position;
			}
		}
		
		public bool Drop
		{
			set
			{
				drop = value;
			}
			
			get
			{
				return drop;
			}
		}
		
		public bool Shake
		{
			set
			{
				shake = value;
			}
			
			get
			{
				return shake;
			}
		}
		
		public GemType GemType
		{
			get
			{
				return type;
			}
		}

		public Gem (int arrayX, int arrayY, Color gemColour, Texture2D texture, GemType type)
		{
			this.arrayX = arrayX;
			this.arrayY = arrayY;
			this.texture = texture;
			this.colour = gemColour;
			this.selected = false;
			this.canBeRemoved = false;
			this.type = type;
			this.position = new Vector2(arrayX * gemWidth, arrayY * gemHeight);
			// A random start between 0 and 29999 ms spreads out the first blinks, so gems on the
			// board do not all blink together.
			blinkTimer = rand.Next(30000);
		}
		
		public static void UpdateStatic(GameTime gameTime)
		{
			shakeValue += shakeIncrement;
			if(shakeValue >= 1 || shakeValue <= -1)
				shakeIncrement *= -1;
			
			alphaValue += fadeIncrement;
			if(alphaValue >= 255 || alphaValue <= 0)
				fadeIncrement *= -1;
			
			aplhaColour = new Color(255, 255, 255, alphaValue);
		}
		
		public void Update(GameTime gameTime)
		{
			
		}
		
		/*
		 * @param gameTime - necessary for the blink animation
		 * @param spriteBatch - necessary for drawing purposes
		 * @param pos - position of the gem on the board
		 * @param colour - nescessary for the fade when used in combination with gram timeout
		 */
		public void Draw(GameTime gameTime, SpriteBatch spriteBatch, Vector2 pos, Color colour)
		{
			// The blink clock only advances while the gem is drawn, counting down by the frame's
			// elapsed milliseconds.
			blinkTimer -= (float)gameTime.ElapsedGameTime.TotalMilliseconds;
			
			if(blinkTimer < 0)
			{
				blink = true;
				// Once the timer is 500 ms below zero, the blink ends and the next one is
				// scheduled 30 seconds later.
				if(blinkTimer <= -500)
				{
					blinkTimer = 30000;
					blink = false;
				}
			}
			else
			{
				blink = false;
			}
			
			Vector2 shockPos = pos;
			
			// pos is the board's screen offset; adding the grid-derived position gives the gem's
			// place on screen.
			shockPos += position;
			
			// Shaking moves the gem diagonally: right and up while shakeValue is positive, left
			// and down while it is negative.
			if(shake)
			{
				shockPos.X += shakeValue;
				shockPos.Y += shakeValue * -1;
			}
			
			//this takes the previous hardcoded colour into account
			//makes the gems fade when their submission is on its last few seconds
			Color color = colour;
				
			//if there is a glow option the glow is drawn first
			if(glowRect.Width > 0)
			{
				// The glow keeps the caller's RGB but takes the shared pulsing alpha. It is drawn
				// before the gem so it sits underneath.
				Color glowColour = colour;
				glowColour.A = aplhaColour.A;
				
				spriteBatch.Draw(texture, new Rectangle((int)(shockPos.X), (int)(shockPos.Y), gemWidth, gemHeight),
					glowRect, glowColour);
			}
			
			// Shaking takes priority over blinking. A gem without a shock sprite (zero-width
			// shockRect) shakes with its normal sprite.
			if(shake)
			{
				if(shockRect.Width > 0)
				{
					spriteBatch.Draw(texture, new Rectangle((int)(shockPos.X), (int)(shockPos.Y), gemWidth, gemHeight),
						shockRect, color);
				}
				else
				{
					spriteBatch.Draw(texture, new Rectangle((int)(shockPos.X), (int)(shockPos.Y), gemWidth, gemHeight),
						textureRect, color);
				}
			}
			else if(blink && blinkRect.Width > 0)
			{
				// The blink frame shows only while blink is set and a blink sprite exists.
				spriteBatch.Draw(texture, new Rectangle((int)(shockPos.X), (int)(shockPos.Y), gemWidth, gemHeight),
					blinkRect, color);
			}
			else
			{
				spriteBatch.Draw(texture, new Rectangle((int)(shockPos.X), (int)(shockPos.Y), gemWidth, gemHeight),
					textureRect, color);
			}
		}
	}
	
	public enum SpecialType {TIMESTOPPED, NONE};
}
