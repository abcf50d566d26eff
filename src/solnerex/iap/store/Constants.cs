namespace solnerex.iap.store
{
	public static class Constants
	{
		/// <summary>
		/// The names the stores go by; a product lists its IAP product id under each store that sells it.
		/// </summary>
		public static class StoreNames
		{
			public const string Apple = "apple";
			public const string GooglePlay = "googleplay";
			public const string MacStore = "macstore";
			public const string SteamStore = "steam";
			public const string DigitalRiver = "digitalriver";
		}
	}
}
