namespace solnerex.iap.store
{
	/// <summary>
	/// What the store hands back for a paid purchase.
	/// </summary>
	public class IAPReceipt
	{
		public string TransactionID;
	}
}
