/*
 * Shows a NameData model's name in the attached text area. The text is cleared on Awake and set to
 * model.Name on each dirty update.
 */
using solnerex.core.data;
using solnerex.core.layout;
using solnerex.core.data.composition;
using UnityEngine;

[RequireComponent(typeof(FreeTypePluginTextArea))]
public class NameDataRenderer : VersionedSubscriber<NameData>
{
	private FreeTypePluginTextArea _textArea;
	protected FreeTypePluginTextArea textArea
	{
		get
		{
			return _textArea;
		}
	}

	private void Awake()
	{
		_textArea = GetComponent<FreeTypePluginTextArea>();
		// The text stays empty until dirtyUpdate writes a name.
		textArea.Text = null;
	}

	protected override void dirtyUpdate()
	{
		textArea.Text = model.Name;
	}
}
