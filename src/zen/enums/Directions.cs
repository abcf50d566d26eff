namespace zen.enums
{
	/// <summary>
	/// The Directions for the cards.
	/// It should not include Directions.None
	/// If you want to initialize to none use (Directions)-1
	/// </summary>
	public enum Directions
	{
		/// <summary>
		/// Values are implicit, running 0 to 3 in clockwise order, with no None member.
		/// </summary>
		North,
		East,
		South,
		West
	}
}
