/*
 * Exposes an entity's death attribute as flags: a non-null DeathInfo means the entity is dead, and
 * its IsDeadlyDeath flag gives KilledByDeadly.
 */
using hydra.attributes;

using JsonFx.Json;
using solnerex.core.account;
using solnerex.core.attributes;
using solnerex.core.match;
using solnerex.core.data.composition;

namespace cardinal.src.match.combat {
	public class DeathData : VersionedDataComponent {
		private readonly ReadOnlyAttribute<DeathInfo> attribute;

		public DeathData ( ReadOnlyAttributes attributes ) {
			attribute = attributes.GetAttribute<DeathInfo> ( HydraAttributes.HydraDeathInfoAttr );
		}

		public bool IsDead {
			get {
				return attribute.Value != null;
			}
		}

		public bool KilledByDeadly {
			get {
				return attribute.Value != null && attribute.Value.IsDeadlyDeath;
			}
		}

		/// <summary>
		/// Adds the attribute's version so subscribers see a change when the death info changes.
		/// </summary>
		public override ulong Version {
			get {
				return base.Version + attribute.Version;
			}
		}
	}

	public class DeathInfo {
		[JsonName ( "deathSource" )]
		public EntityID DeathSource;
		[JsonName ( "isBattleDamage" )]
		public bool     IsBattleDamage;
		/// <summary>
		/// Read from the JSON key isLethalDeath, not a key matching the field name.
		/// </summary>
		[JsonName ( "isLethalDeath" )]
		public bool     IsDeadlyDeath;
	}
}
