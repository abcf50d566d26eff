/*
 * Reports whether an entity's archetype has edict charges above zero. Each read of Chargeable
 * re-resolves the archetype when the entity's ArchID version changes, then recomputes the flag
 * when the archetype's charge attribute version changes.
 */
using cardinal.src.rewards.rendering.stingers;
using solnerex.core.archetypes;
using solnerex.core.attributes;
using solnerex.core.localization;
using hydra.attributes;

namespace cardinal.src.edicts {
	public class EntityEdictCharges : HydraEdictCharges {
		private IAttribute<int?> archCharges;
		private IAttribute<ArchetypeID> archAttr;
		private Archetypes archetypes;
		/// <summary>
		/// Stays false until a charge attribute is found.
		/// </summary>
		private bool chargeable = false;
		private ulong archVersion;
		private ulong chargeVersion;

		public EntityEdictCharges(ReadOnlyAttributes attributes) : base(attributes) {
			archAttr = attributes.GetAttribute(HydraAttributes.ArchID);
			this.archetypes = Archetypes.Find();
		}

		public bool Chargeable {
			get {
				updateChargeable();
				return chargeable;
			}
		}

		void updateChargeable() {
			// A null ArchID keeps the charge attribute found earlier, if any.
			if (archAttr.Value != null && archAttr.Version != archVersion) {
				updateReferencedArch();
			}
			if (archCharges != null && chargeVersion != archCharges.Version) {
				// Null or zero charges give false; a value of 2 gives true.
				chargeable = (archCharges.Value != null && archCharges.Value.Value > 0);
				chargeVersion = archCharges.Version;
			}
		}

		void updateReferencedArch() {
			ArchetypeComponent archetypeComponent;
			if (archetypes.All.TryGetValue(archAttr.Value, out archetypeComponent)) {
				archCharges = archetypeComponent.GetAttribute(HydraAttributes.HydraEdictCharges);
			} else {
				UnityEngine.Debug.LogWarningFormat("Can't find original archetype {0} for entity when getting support charges", archAttr.Value);
			}
			// Recorded even when the lookup fails, so a missing archetype is not looked up again
			// until ArchID changes.
			archVersion = archAttr.Version;
		}
	}
}
