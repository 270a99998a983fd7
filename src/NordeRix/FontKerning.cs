namespace NordeRix
{
	/// <summary>
	/// The extra advance, in pixels, between one glyph and the next.
	/// </summary>
	public struct FontKerning
	{
		public int First;
		public int Second;
		public int Amount;
	}
}
