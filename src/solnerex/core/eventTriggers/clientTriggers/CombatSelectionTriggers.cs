/*
 * Triggers that match a CombatSelectionStepOne or CombatUnselectionStepOne event only when its
 * archetype ID equals the one given at construction.
 */
using solnerex.core.eventTriggers.clientEvents;
using solnerex.core.archetypes;

namespace solnerex.core {
namespace eventTriggers {
	namespace clientTriggers {
		public class CombatSelectionStepOneTrigger : ClientTrigger {
			private readonly ArchetypeID archetypeID;

			public CombatSelectionStepOneTrigger(ArchetypeID archetypeID) {
				this.archetypeID = archetypeID;
			}

			protected override bool matches(ClientEvent clientEvent) {
				var triggeredEvent = clientEvent as CombatSelectionStepOne;
				// An event of another type casts to null and never matches.
				return triggeredEvent != null
					&& triggeredEvent.ArchetypeID == archetypeID;
			}
		}

		public class CombatUnselectionStepOneTrigger : ClientTrigger {
			private readonly ArchetypeID archetypeID;

			public CombatUnselectionStepOneTrigger(ArchetypeID archetypeID) {
				this.archetypeID = archetypeID;
			}

			protected override bool matches(ClientEvent clientEvent) {
				var triggeredEvent = clientEvent as CombatUnselectionStepOne;
				return triggeredEvent != null
					&& triggeredEvent.ArchetypeID == archetypeID;
			}
		}
	}
}
}
