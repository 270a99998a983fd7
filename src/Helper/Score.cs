using System;
using Microsoft.Xna.Framework;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace Helper
{
	/// <summary>
	/// Here mode holds an integer rather than the GameMode enum.
	/// </summary>
	public struct Score
	{
		public int score;
		public int mode;
		public String name;
	}
}
