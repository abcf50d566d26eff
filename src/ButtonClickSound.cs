using solnerex.core.events;
using UnityEngine;

/// <summary>
/// Plays a <see cref="ClickSound"/> whenever this button is clicked
/// </summary>
[RequireComponent(typeof(IDWDButton))]
public class ButtonClickSound : MonoBehaviour
{
	public string ClickSound = "DefaultClick";

	private void Awake()
	{
		// Needs an IDWDButton on this object; the listener is added once on wake.
		GameObjectUtil.GetMonoInterface<IDWDButton>(transform).AddListener<ButtonClicked>(clicked);
	}
	
	private void clicked()
	{
		AudioController.Play(ClickSound);
	}
}
