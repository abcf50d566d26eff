/*
 * Store categories numbered 0 to 3; this is separate from the flag-based
 * cardinal.store.StoreCategory.
 */
namespace cardinal.src.store.ui{
	public enum StoreCategory
	{
		Packs = 0,
		Tickets = 1,
		Promos = 2,
		Stories = 3
	}
}
