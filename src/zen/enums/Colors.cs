namespace zen.enums
{
	/// <summary>
	/// The color mapping for the cards in the game.
	/// It should not include Color.None
	/// If you want to initialize to none use (Colors)-1
	/// </summary>
	public enum Colors
	{
		White,
		Blue,
		Red,
		Green,
		Black,
		Orange,
		Purple,
		/// <summary>
		/// Rainbow is placed last so the physical colors keep their implicit numbers 0 to 6.
		/// </summary>
		Rainbow // this does not correspond to a physical card. It is reserved for indicating all tiles as a valid destination
	}
}
