using solnerex.core.data.composition;

namespace solnerex.core.ui.moz.implementations
{
	/// <summary>
	/// A Moz source whose data is that of the nearest SubscriptionProvider on it or above it, so a
	/// card renderer, or a collider under it, shows the card it renders.
	/// </summary>
	public class MozProviderSourceMarkup : MozSourceMarkup
	{
		private SubscriptionProvider provider;

		public override DataComposition SourceData
		{
			get
			{
				if (provider == null)
				{
					provider = GetComponentInParent<SubscriptionProvider>();
				}
				return provider == null ? null : provider.Data;
			}
		}
	}
}
