/*
 * Client event payloads for selecting and unselecting an archetype in combat, each carrying its ID
 * under the JSON key "archetypeID".
 */
using solnerex.core.archetypes;
using JsonFx.Json;

namespace solnerex.core {
namespace eventTriggers {
	namespace clientEvents {
		public class CombatSelectionStepOne : ClientEvent {
			[JsonName("archetypeID")]
			public ArchetypeID ArchetypeID;
		}

		public class CombatUnselectionStepOne : ClientEvent {
			[JsonName("archetypeID")]
			public ArchetypeID ArchetypeID;
		}
	}
}
}
