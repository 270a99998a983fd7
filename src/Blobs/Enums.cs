using Microsoft.Xna;
using Microsoft.Xna.Framework;

namespace Blobs
{
	/// <summary>
	/// Horizontal text alignment.
	/// </summary>
	public enum Alignment
	{
		Left,
		Center,
		Right
	}

	/// <summary>
	/// Difficulty levels, from easiest to hardest.
	/// </summary>
	public enum Diffuclty
	{
		Easy,
		Medium,
		Hard
	}
}
