using solnerex.u5bundles.bundles;
using UnityEngine;

namespace cardinal.src.store.ui
{
	public partial class PromoScroll
	{
		/// <summary>
		/// Shows the offer's texture once loaded, the error texture if it failed; a load with no
		/// asset keeps the texture already shown.
		/// </summary>
		private void handleLoader()
		{
			if (loader.State == BundleLoader<Texture2D>.States.Loaded && loader.Asset != null)
			{
				image.material.mainTexture = loader.Asset;
			}
			else if (loader.State == BundleLoader<Texture2D>.States.Error)
			{
				image.material.mainTexture = errorTexture;
			}
		}
	}
}
