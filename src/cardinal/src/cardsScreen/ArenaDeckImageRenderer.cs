/*
 * Loads a deck image through AssetBundleTexture when the ColorsData model holds exactly two
 * colours. It fills assetNameFormat with the lowercased class name derived from those colours; any
 * other colour count loads null.
 */
using cardinal.data;
using cardinal.src.assetBundles;
using UnityEngine;
using UnityEngine.UI;
using card = cardinal.src.card;

namespace cardinal.src.cardsScreen {
	[RequireComponent(typeof(Image))]
	[RequireComponent(typeof(AssetBundleTexture))]
	public class ArenaDeckImageRenderer : VersionedSubscriber<ColorsData> {
		[SerializeField]
		string assetNameFormat;

		AssetBundleTexture abt;

		protected override void start() {
			abt = GetComponent<AssetBundleTexture>();
		}

		protected override void dirtyUpdate() {
			if(model.Count != 2) {
				abt.LoadAsset(null);
			}
			else {
				abt.LoadAsset(string.Format(
					assetNameFormat,
					EnumUtil.GetName(card.ColorStringUtil.GetClassName(model)).ToLower()));
			}
		}
	}
}
