using UnityEngine;

using hydra.enums;

/// <summary>
/// Toggles game objects in/out depending on the state of a provided HydraCardTypeData model.
/// </summary>
public class HydraUnitStatsRenderer : VersionedSubscriber<HydraCardTypeData>
{
	[SerializeField]
	GameObject[] icons;

	#region implemented abstract members of VersionedSubscriber
	/// <summary>
	/// Every icon is shown only for creatures and hidden for every other card type.
	/// </summary>
	protected override void dirtyUpdate()
	{
		foreach (var g in icons)
		{
			g.SetActive(model.Is(CardTypes.Creature));
		}
	}
	#endregion
}
