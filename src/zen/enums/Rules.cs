using System;

namespace zen.enums
{
	/// <summary>
	/// The rules or rule set for the game.
	/// It should not include Rules.None
	/// If you want to initialize to none use (Rules)-1
	/// </summary>
	[Flags]
	public enum Rules
	{
		/// <summary>
		/// The Emperor gets his dedication at the start
		/// </summary>
		EmperorDedication = 1,

		/// <summary>
		/// lake tiles can be rotated at some point in the game common to what we do today
		/// </summary>
		RotateATile = 2,

		/// <summary>
		/// lake tiles players can trade honred lanterns with the bank for favored lanterns
		/// </summary>
		FavorToHonor = 4,

		/// <summary>
		/// creates a "dedication" phase at the end of the turn this is different then the "trigger therebe" in its own primary turn as far as state
		/// </summary>
		EndOfTurnDedication = 8,

		/// <summary>
		/// Players may take the Emperor dedication instead of their starting dedication. 
		/// If so they must also exchange with another player.
		/// </summary>
		EmperorExchange = 16,
	}
}
