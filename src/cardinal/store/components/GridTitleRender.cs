/*
 * Copies the product's GridTitle into a Text, which stays empty until a model is set.
 */
using cardinal.src.assets;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.store.components
{
	public class GridTitleRender : Subscriber<HydraProductData>
	{
		[SerializeField]
		private Text text = null;

		private void Awake()
		{
			text.text = string.Empty;
		}

		protected override void modelChanged()
		{
			base.modelChanged();
			text.text = model.GridTitle;
		}
	}
}
