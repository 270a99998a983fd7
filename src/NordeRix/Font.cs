using System.Collections.Generic;

namespace NordeRix
{
	/// <summary>
	/// A bitmap font's definition: its face settings, common metrics, texture pages by ID and
	/// glyphs by character. The Pusab classes fill it in code and BitmapFont reads it.
	/// </summary>
	public class Font
	{
		public Info info;
		public Common common;
		public Dictionary<int, Page> pageMap;
		public Dictionary<char, Char> characterMap;
	}
}
