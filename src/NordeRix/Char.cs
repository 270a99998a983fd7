/*
 * Holds one glyph's integer fields, including its position, size, drawing offsets and advance. Has
 * no behavior of its own.
 */
using System;
using System.Xml.Linq;
using Microsoft.Xna.Framework;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace NordeRix
{
	public struct Char
	{
		public int ID;
		public int X;
		public int Y;
		public int Width;
		public int Height;
		public int XOffset;
		public int YOffset; 
		public int XAdvance;
		public int Page; 
		public int Chnl;
	}
}
