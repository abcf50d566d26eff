/*
 * Renders one field of a special offer, chosen by the serialized type: image types load an asset
 * bundle texture by name, and text types write the localized string into a Text on this object.
 */
using UnityEngine;
using UnityEngine.UI;
using solnerex.core.localization;
using cardinal.src.assetBundles;
using cardinal.src.landing;

namespace cardinal.src.store.ui
{
	//============================================================================	
	class PromoDataRenderer : Subscriber<SpecialOfferData>
	{
		//============================================================================	
		public enum DataType { BACKGROUND, STATIC_PROMO, TITLE, DESCRIPTION, SUBTITLE }

		//============================================================================
		[SerializeField]
		AssetBundleTexture abt;

		[SerializeField]
		GameObject root;

		[SerializeField]
		DataType type;

		//----------------------------------------------------------------------------	
		string assetUID = "{0}_submenuimages_png";

		//============================================================================	
		protected override void modelChanged()
		{
			switch(type)
			{
				case DataType.BACKGROUND:
					abt.LoadAsset(string.Format(assetUID, model.PromoImage));
					break;

				case DataType.STATIC_PROMO:
					abt.LoadAsset(string.Format(assetUID, model.StoreListImage));
					break;

				case DataType.TITLE:
					// The text types need a Text component on this same object.
					GetComponent<Text>().text = L.LT(model.Title);
					break;

				case DataType.SUBTITLE:
					// An empty subtitle hides the whole root; a later non-empty subtitle sets the
					// text but does not reactivate root.
					if(string.IsNullOrEmpty(model.Subtitle))
						root.SetActive(false);
					else
						GetComponent<Text>().text = L.LT(model.Subtitle);
					break;

				case DataType.DESCRIPTION:
					GetComponent<Text>().text = L.LT(model.Description);
					break;
			}
		}
	}
}
