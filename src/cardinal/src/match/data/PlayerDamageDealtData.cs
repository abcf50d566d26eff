/*
 * Exposes the damage a player has dealt this turn from a nullable attribute, and reads null as 0.
 */
using solnerex.core.archetypes;
using solnerex.core.attributes;
using solnerex.core.data.composition;

namespace cardinal.src.match.data
{
	public class PlayerDamageDealtData : VersionedDataComponent
	{
		private readonly ReadOnlyAttribute<int?> damageDoneThisTurnAttr;
		public PlayerDamageDealtData(ReadOnlyAttribute<int?> damageDoneThisTurnAttr)
		{
			this.damageDoneThisTurnAttr = damageDoneThisTurnAttr;
		}

		public int DamageDoneThisTurn
		{
			get
			{
				int retVal = 0;
				if (damageDoneThisTurnAttr.Value != null)
				{
					retVal = (int)damageDoneThisTurnAttr.Value;
				}
				return retVal;
			}
		}

		public override ulong Version
		{
			get
			{
				// Adding the attribute's version to the base version means any change to the
				// attribute also changes this component's Version.
				return base.Version + damageDoneThisTurnAttr.Version;
			}
		}
	}
}
