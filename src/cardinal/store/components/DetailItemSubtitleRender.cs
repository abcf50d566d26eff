/*
 * Shows the product's Subtitle in text and hides root whenever that subtitle is null or empty.
 */
using cardinal.src.assets;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.store.components
{
	public class DetailItemSubtitleRender : Subscriber<HydraProductData>
	{
		[SerializeField]
		private Text text = null;

		[SerializeField]
		private GameObject root = null;

		private void Awake()
		{
			text.text = string.Empty;
			// Hidden until a model arrives.
			root.SetActive(false);
		}

		protected override void modelChanged()
		{
			base.modelChanged();
			text.text = (string)model.Subtitle;
			root.SetActive(!string.IsNullOrEmpty((string)model.Subtitle));
		}
	}
}
