namespace solnerex.iap.store
{
	/// <summary>
	/// Where a product stands in the store: not asked for yet, being bought, or the way its purchase ended.
	/// </summary>
	public enum IAPProductStatus
	{
		DEFAULT,
		PurchaseInProgress,
		Purchased,
		DELIVERED,
		FAILED,
		CANCELLED,
		PREDATOR
	}
}
