using solnerex.core.data.composition;
using UnityEngine;

/// <summary>
/// Keeps the guild perk the player has earned; the quest progress dialog shows its composition.
/// Null while no perk is earned.
/// </summary>
public class GuildAccessManager : MonoBehaviour {
	private DataComposition govPerk = null;

	public DataComposition GetGovPerkComposition() {
		return govPerk;
	}
}
