/*
 * Shows an integer attribute as text and tints it. Each dirty update writes the value, and it
 * picks the colour from AttributeColorer's state. Both positive states use modUpColor, both
 * negative states use modDownColor, and any other state uses normalColor.
 */
using solnerex.core.attributes;
using solnerex.core.data.composition;
using UnityEngine;

[RequireComponent(typeof(FreeTypePluginTextArea))]
public class AttributeAsColoredString<T> : AttributeAsString<T> where T : DataComponent,IAttributeComponent<int?>
{
	[SerializeField] private Color normalColor = Color.white;
	[SerializeField] private Color modUpColor  = Color.green;
	[SerializeField] private Color modDownColor= Color.red;

	override protected void dirtyUpdate()
	{
		// With no value the text is cleared and the colour is left as it was.
		if(!model.Value.HasValue)
			textArea.Text = null; else
		{
			textArea.Text = model.Value.ToString();
			switch(AttributeColorer.GetState(model.Attribute))
			{
				case AttributeColorer.State.PositiveFromData:
				case AttributeColorer.State.Positive:
					textArea.InitialColor = modUpColor; break;
				case AttributeColorer.State.Negative:
				case AttributeColorer.State.NegativeFromData:
					textArea.InitialColor = modDownColor; break;
				default:
					textArea.InitialColor = normalColor; break;
			}
		}
	}
}
