/*
 * Enumerates gem kinds, numbered from zero: four colors, then Bomb, Time and None.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace Blobs
{
	public enum GemType
	{
		Red,
		Green,
		Blue,
		Yellow,
		Bomb,
		Time,
		None
	}
}
