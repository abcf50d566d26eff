/*
 * Shows the model's label and enables the background only when the label is non-empty. It starts
 * blank with the background hidden.
 */
using cardinal.src.cardsScreen.data;
using UnityEngine;

namespace cardinal.src.card
{
	public class StackLabelRenderer : VersionedSubscriber<StackLabelData>
	{
		[SerializeField] private FreeTypePluginTextArea label;
		[SerializeField] private GameObject background;

		private void Awake()
		{
			label.Text = null;
			background.SetActive(false);
		}

		protected override void dirtyUpdate()
		{
			label.Text = model.Label;
			background.SetActive(!string.IsNullOrEmpty(model.Label));
		}
	}
}
