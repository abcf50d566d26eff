using solnerex.core.data;
using solnerex.core.data.composition;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class NameDataUGUIRenderer : VersionedSubscriber<NameData>
{
	private void Awake()
	{
		this.textArea = base.GetComponent<Text>();
		// Clears the text so nothing stale shows before the first data update arrives.
		this.textArea.text = null;
	}

	protected override void dirtyUpdate()
	{
		// The model is cast to NameLookup and has to be of that type.
		this.textArea.text = ((NameLookup)this.model).Name;
	}

	private Text textArea;
}
