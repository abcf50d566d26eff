/*
 * Shows an attribute's value as text in the sibling FreeTypePluginTextArea. Awake caches that
 * component and blanks it, and each dirtyUpdate writes the value's ToString, or clears the text
 * when the value is null.
 */
using solnerex.core.data.composition;
using UnityEngine;

[RequireComponent(typeof(FreeTypePluginTextArea))]
public class AttributeAsString<T> : VersionedSubscriber<T> where T : DataComponent,IAttributeComponent
{
	private FreeTypePluginTextArea _textArea;

	protected FreeTypePluginTextArea textArea { get { return _textArea; } }

	protected virtual void Awake()
	{
		_textArea = GetComponent<FreeTypePluginTextArea>();
		textArea.Text = null;
	}

	override protected void dirtyUpdate()
	{
		if(model.Value == null)
			textArea.Text = null; else
			textArea.Text = model.Value.ToString();
	}
}
