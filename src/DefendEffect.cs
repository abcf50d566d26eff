/*
 * Effect message naming a defender entity, an attacker entity and an effectType string, each under
 * its own JSON key.
 */
using JsonFx.Json;
using core.data.JSON;
using solnerex.core.match;

[SolnerexJsonEffect]
public class DefendEffect : EffectMessage
{
	[JsonName("defenderID")]
	public EntityID DefenderID;

	[JsonName("attackerID")]
	public EntityID AttackerID;

	[JsonName("effectType")]
	public string EffectType;
}
