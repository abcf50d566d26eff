/*
 * Shows the mana model's Text in a sibling UI Text, which Awake blanks so nothing shows before the
 * first dirtyUpdate.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class HydraManaRenderer : VersionedSubscriber<HydraMana>
{
	Text label;

	void Awake()
	{
		label = GameObjectUtil.GetComponentOrThrow<Text>(gameObject);
	
		label.text = string.Empty;
	}

	#region implemented abstract members of VersionedSubscriber

	protected override void dirtyUpdate()
	{
		label.text = model.Text;
	}

	#endregion
}
