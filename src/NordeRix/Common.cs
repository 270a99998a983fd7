/*
 * Holds ten integer fields shared by a whole font, such as line height, base, scale sizes and page
 * count. Has no logic.
 */
using Microsoft.Xna.Framework;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace NordeRix
{
	public struct Common
	{
		public int LineHeight;
		public int Base;
		public int ScaleW;
		public int ScaleH;
		public int Pages;
		public int Packed;
		public int AlphaChnl;
		public int RedChnl;
		public int GreenChnl;
		public int BlueChnl;
	}
}
