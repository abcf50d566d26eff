/*
 * Writes a cost attribute's value into a UI text and tints it by modifier state. Raised or
 * overridden uses modUpColor, lowered or disabled uses modDownColor, and anything else uses
 * normalColor.
 */
namespace cardinal.src.card
{
	using solnerex.core.attributes;
	using UnityEngine;
	using UnityEngine.UI;

	// Interface Requires: 
	// Attribute<int>

	public class UGUICostDataRenderer : VersionedSubscriber<HydraCost>
	{
		[SerializeField]
		private Color normalColor = Color.black;

		[SerializeField]
		private Color modUpColor = Color.black;

		[SerializeField]
		private Color modDownColor = Color.black;

		[SerializeField]
		private Text textArea;

		private void Awake()
		{
			// Shows the normal colour before the first update arrives.
			textArea.color = normalColor;
		}

		protected override void dirtyUpdate()
		{
			var modValues = AttributeColorer.GetState(model.Attribute);

			if(model.Value == null)
			{
				textArea.text = null;
			}
			else
			{
				textArea.text = model.Value.ToString();
			}

			switch (modValues)
			{
				case AttributeColorer.State.ModifiedUp:
				case AttributeColorer.State.Overridden:
					textArea.color = modUpColor;
					break;

				case AttributeColorer.State.ModifiedDown:
				case AttributeColorer.State.Disabled:
					textArea.color = modDownColor;
					break;

				default:
					textArea.color = normalColor;
					break;
			}

			// A null value ends up displayed as "0", in whatever colour the state chose above.
			if(model.Value == null)
			{
				textArea.text = "0";
			}
		}
	}
}
