/*
 * Shows one speaker's avatar from a node's script data through an asset bundle texture.
 */
using UnityEngine;
using cardinal.src.stories.data;
using cardinal.src.assetBundles;

namespace cardinal.src.stories.renderers
{
	public class StoryNodeBundleImageRenderer : Subscriber<StoryNodeScriptData>
	{
		[SerializeField]
		AssetBundleTexture bundleTexture;
		[SerializeField]
		private NodeImageType speakerImage;

		private enum NodeImageType
		{
			Speaker1,
			Speaker2,
		}

		protected override void start()
		{
			if(bundleTexture == null)
				bundleTexture = GetComponent<AssetBundleTexture>();
		}

		protected override void modelChanged()
		{
			// The speaker is chosen by the enum's index, so Speaker2 with speaker "Ava" loads
			// "ava_avatar_png". An array that is too short leaves the texture unchanged.
			if(model.Length > (int)speakerImage)
				bundleTexture.LoadAsset(string.Format("{0}_avatar_png", model[(int)speakerImage].Speaker).ToLower());

		}
	}
}
