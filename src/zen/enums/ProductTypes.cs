namespace zen.enums
{
	/// <summary>
	/// Identifies different product types used in PlayFab and elsewhere.
	/// Although there's no plans of doing so at the moment,
	/// the numbers identifying each type are intended to be set in stone.
	/// They are stored on the server, and if they differ from
	/// the local numbers things break badly.
	/// </summary>
	public enum ProductTypes
	{
		/// <summary>
		/// Numbers are explicit and contiguous from 0. Add new types only at the end with the next
		/// number, and never renumber or reuse a value.
		/// </summary>
		Avatars = 0,
		AvatarItems = 1,
		AvatarProducts = 2,
		Bundles = 3,
		Campaigns = 4,
		Coins = 5,
		Currency = 6,
		CurrencyTransfer = 7,
		DeckBox = 8,
		Decks = 9,
		DraftEntry = 10,
		Extras = 11,
		FactionPacks = 12,
		Gifts = 13,
		Investment = 14,
		Item = 15,
		Miscellaneous = 16,
		Packs = 17,
		Powerups = 18,
		Proofset = 19,
		Resources = 20,
		Singles = 21,
		Sleeve = 22,
		TournamentEntry = 23,
		Trophy = 24,
		WorkshopRecipe = 25,
		ExternalProduct = 26,
		CustomProduct = 27
	}
}
