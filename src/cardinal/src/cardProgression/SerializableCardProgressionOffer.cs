/*
 * JSON shape of an offer: upgradeOptions maps each archetype ID to the IDs it can be upgraded to.
 */
using System.Collections.Generic;
using solnerex.core.archetypes;
using JsonFx.Json;

namespace cardinal.src.cardProgression
{
	public class SerializableCardProgressionOffer
	{
		[JsonName("upgradeOptions")]
		public Dictionary<ArchetypeID, ArchetypeID[]> UpgradeOptions;
	}
}
