namespace solnerex.core.collection
{
	/// <summary>
	/// Copies of one archetype the player owns. A missing entry reads as the default, 0 of each.
	/// </summary>
	public struct CardCount
	{
		public int Tradable;

		public int Nontradable;

		public int Total
		{
			get { return Tradable + Nontradable; }
		}
	}
}
