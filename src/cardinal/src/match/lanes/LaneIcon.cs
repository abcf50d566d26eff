/*
 * Whenever the card image data changes, loads a lane-rules texture named after the model value
 * plus "_lanerules_tga", lowercased.
 */
using UnityEngine;
using cardinal.src.assetBundles;
using solnerex.core.ui;
using solnerex.core.events;

namespace cardinal.src.match.lanes
{
	public class LaneIcon : VersionedSubscriber<cardinal.cards.data.CardImageData>
	{
		[SerializeField]
		AssetBundleTexture abt;

		protected override void dirtyUpdate()
		{
			string prefabName = string.Format("{0}_lanerules_tga", model.Value).ToLower();
			abt.LoadAsset(prefabName);
		}
	}
}
