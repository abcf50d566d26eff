/*
 * Outgoing JSON message carrying the chosen avatar's archetype ID under the key "avatar".
 */
using core.data.JSON;
using solnerex.core.archetypes;
using JsonFx.Json;

namespace hydra.profile.commands {
	[SolnerexJsonMessage(false)]
	public class SetAvatar {
		
		[JsonName("avatar")]
		public ArchetypeID ArchetypeID;
		
		public SetAvatar(ArchetypeID archetypeID) {
			ArchetypeID = archetypeID;
		}
	}
}
