/*
 * Declares a callback type that takes no arguments and returns nothing.
 */
using Microsoft.Xna;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace Blobs
{
	public delegate void NotifyParent();
}
