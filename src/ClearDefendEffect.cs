/*
 * Effect message naming a defender entity, an attacker entity and a free-form effectType string,
 * the same fields as DefendEffect.
 */
using JsonFx.Json;
using core.data.JSON;
using solnerex.core.match;

[SolnerexJsonEffect]
public class ClearDefendEffect : EffectMessage
{
	[JsonName("defenderID")]
	public EntityID DefenderID;

	[JsonName("attackerID")]
	public EntityID AttackerID;

	[JsonName("effectType")]
	public string EffectType;
}
