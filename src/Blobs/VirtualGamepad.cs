using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

namespace Blobs
{
	/// <summary>
	/// Turns held buttons into single presses. State is static and shared, so each method should be
	/// called once per frame for one pad only; a second caller in the same frame sees false.
	/// </summary>
	public static class VirtualGamepad
	{		

        private static bool leftPressed = false;
		private static bool rightPressed = false;
		private static bool zapPressed = false;
		private static bool swapPressed = false;
		
		/*
		 * Makes sure that the button holding down is only counted as one stroke
		 */
		public static bool LeftNewPress(GamePadState gamePadState)
		{
			// Returns true only on the first frame the button is down; releasing it re-arms the
			// press.
			if(gamePadState.DPad.Left == ButtonState.Pressed)
			{
				if(!leftPressed)
				{
					leftPressed = true;
					return true;
				}
			}
			else
			{
				leftPressed = false;
			}

			return false;
		}
		
		
		/*
		 * Makes sure that the button holding down is only counted as one stroke
		 */
		public static bool RightNewPress(GamePadState gamePadState)
		{
			if(gamePadState.DPad.Right == ButtonState.Pressed)
			{
				if(!rightPressed)
				{
					rightPressed = true;
					return true;
				}
			}
			else
			{
				rightPressed = false;
			}
			
			return false;
		}
		
		/*
		 * Makes sure that the button holding down is only counted as one stroke
		 */
		public static bool ZapNewPress(GamePadState gamePadState)
		{
			if(gamePadState.Buttons.A == ButtonState.Pressed)
			{
				if(!zapPressed)
				{
					zapPressed = true;
					return true;
				}
			}
			else
			{
				zapPressed = false;
			}
			
			return false;
		}
		
		/*
		 * Makes sure that the button holding down is only counted as one stroke
		 */
		public static bool SwapNewPress(GamePadState gamePadState)
		{
			if (gamePadState.Buttons.B == ButtonState.Pressed)
			{
				if (!swapPressed)
				{
					swapPressed = true;
					return true;
				}
			}
			else
			{
				swapPressed = false;
			}

			return false;
		}
	}
}
