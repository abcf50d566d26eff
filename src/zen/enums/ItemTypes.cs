namespace zen.enums
{
	/// <summary>
	/// Values are implicit, so reordering members changes their stored numbers 0 to 3.
	/// </summary>
	public enum ItemTypes
	{
		/// <summary>
		/// Campaign contribution item
		/// </summary>
		Campaign,
		/// <summary>
		/// In game currency (Ex. lanterns and coins)
		/// </summary>
		Currency,
		/// <summary>
		/// Item for deck upgrading
		/// </summary>
		Upgrade,
		/// <summary>
		/// XP is the default for in match xp gained
		/// </summary>
		XP
	}
}
