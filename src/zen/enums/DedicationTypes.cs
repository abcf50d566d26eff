namespace zen.enums
{
	/// <summary>
	/// The lantern dedications in the game.
	/// This does not include the invalid order.
	/// </summary>
	public enum DedicationTypes
	{
		/// <summary>
		/// One of each color
		/// </summary>
		One_Of_Each,
		/// <summary>
		/// Pair Pair Pair
		/// </summary>
		Three_Pair,
		/// <summary>
		/// Four of a kind
		/// </summary>
		Four_Of_A_Kind,
		/// <summary>
		/// Full house
		/// </summary>
		Full_House,
		/// <summary>
		/// Five of a kind
		/// </summary>
		Five_Of_A_Kind,
		/// <summary>
		/// Five unique
		/// </summary>
		Five_Unique
	}

}
