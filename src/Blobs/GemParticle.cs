/*
 * A falling debris sprite. Update moves it by its velocity scaled by accumulated time and fades it
 * out over 500 ms, after which it is hidden and Draw stops drawing it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Blobs
{
	public class GemParticle
	{
		private Texture2D texture;
		
		private Vector2 velocity;
		private Vector2 acceleration = new Vector2(0, 3);
		private Vector2 position;
		
		private Rectangle rect;
		
		private Color colour = Color.DarkGray;
		
		private float time = 0;
		
		private float alpha = 1;
		private float alphaTime = 500;
		private float alphaTimeElapsed = 500;
		
		private bool hidden = false;
		
		public Vector2 Position
		{
			get
			{
				return position;
			}
			set
			{
				position = value;
			}
		}
		
		public bool IsHidden
		{
			set
			{
				hidden = value;
			}
			
			get
			{
				return hidden;
			}
		}
		
		public GemParticle (Texture2D texture, Vector2 velocity, Vector2 position, Rectangle rect)
		{
			this.velocity = velocity;
			this.position = position;
			
			this.texture = texture;
			this.rect = rect;
		}
	
		public void Update(GameTime gameTime)
		{
			time += (float)gameTime.ElapsedGameTime.TotalSeconds;
			
			// This is a component-wise product with acceleration (0, 3). The vertical step is
			// velocity.Y * time * 3 and grows every frame as time accumulates, while the
			// horizontal step is zero.
			position += velocity * time * acceleration;
	
			alphaTimeElapsed -= (float)gameTime.ElapsedGameTime.TotalMilliseconds;
			
			// alpha falls linearly from 1 to 0; for example, 250 ms left gives 0.5.
			alpha = (alphaTimeElapsed - 0)/(alphaTime - 0);
			
			if(alphaTimeElapsed <= 0)
			{
				hidden = true;
			}
		}
		
		public void Draw(SpriteBatch spriteBatch)
		{
			if(texture != null && !hidden)
			{
				spriteBatch.Draw(texture, position, rect, new Color(colour, alpha));
			}
		}
	}
}
