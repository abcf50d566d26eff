/*
 * NewAllyDataComponent carries an ally's name and image key, settable only in its constructors.
 * NewAllyDataRenderer responds to model changes by loading that image from an asset bundle and
 * showing the localized name.
 */
using solnerex.core.data.composition;
using UnityEngine;
using UnityEngine.UI;
using cardinal.src.assetBundles;

namespace cardinal.src.campaign.cinemas
{
	public class NewAllyDataComponent : DataComponent
	{
		public NewAllyDataComponent(string name, string image)
		{
			Name = name;
			Image = image;
		}

		public NewAllyDataComponent(AllyInfo allyInfo)
		{
			Name = allyInfo.Name;
			Image = allyInfo.Image;
		}
		
		public string Name { get; private set; }
		public string Image { get; private set; }
	}

	class NewAllyDataRenderer : Subscriber<NewAllyDataComponent>
	{
		[SerializeField] private Text nameText;
		[SerializeField] private AssetBundleTexture abt;

		private string assetUID = "{0}_ally_images_png";

		protected override void modelChanged()
		{
			base.modelChanged();

			// The whole key is lowercased: image "Zed" loads "zed_ally_images_png".
			abt.LoadAsset(string.Format(assetUID, model.Image).ToLower());
			nameText.text = L.LT(model.Name);
		}
	}
}
