/*
 * Copies the watched name data into the required Text component on each change; the text stays
 * empty until the first update.
 */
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
		this.textArea.text = null;
	}

	protected override void dirtyUpdate()
	{
		this.textArea.text = model.Name;
	}

	private Text textArea;
}
