namespace zen.enums
{
	/// <summary>
	/// All of the card types in the game.
	/// It should not include CardTypes.None
	/// If you want to initialize to none use (CardTypes)-1
	/// </summary>
	public enum CardTypes
	{
		/// <summary>
		/// Primary game currency.
		/// </summary>
		Lantern,

		/// <summary>
		/// Lake tile.
		/// </summary>
		LakeTile,

		/// <summary>
		/// Dedication token for contributed twelve sets
		/// </summary>
		DedicationToken,

	}
}
