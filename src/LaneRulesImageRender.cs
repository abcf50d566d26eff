/*
 * Loads a texture named after the lane-rules image into the sibling AssetBundleTexture. A model
 * change sets a flag, and the load then happens at the next update.
 */
using cardinal.src.assetBundles;
using UnityEngine;

[RequireComponent(typeof(AssetBundleTexture))]
public class LaneRulesImageRender : Subscriber<LaneRulesData>
{
	private AssetBundleTexture abt;
	private bool dirty;

	/// <summary>
	/// Format template; for example, image "Fire" gives "fire_card_png", because the whole name is
	/// lower-cased.
	/// </summary>
	private string aUID = "{0}_card_png";

	private void Awake()
	{
		abt = GetComponent<AssetBundleTexture>();
	}

	protected override void modelChanged()
	{
		base.modelChanged();
		dirty = true;
	}

	protected override void update()
	{
		base.update();
		if (dirty)
		{
			dirty = false;
			abt.LoadAsset(string.Format(aUID, model.Image).ToLower());
		}
	}
}
