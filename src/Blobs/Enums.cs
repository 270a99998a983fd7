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

	/// <summary>
	/// The twelve game IDs of Helper.Global, one for each mode and difficulty.
	/// </summary>
	public enum GameModeID
	{
		Arcade_Easy = 1,
		Arcade_Medium,
		Arcade_Hard,
		Survival_Easy,
		Survival_Medium,
		Survival_Hard,
		Blitz_Easy,
		Blitz_Medium,
		Blitz_Hard,
		Blitz_Survival_Easy,
		Blitz_Survival_Medium,
		Blitz_Survival_Hard
	}
}
