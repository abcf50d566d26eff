/*
 * Archetype for lantern cards; it sets only the Lantern card type attribute.
 */
using offlinePlay.offlineEntities;
using zen.attributes;
using zen.enums;

namespace zen.src.match.offlinePlay.archetypes
{
	public class LanternCardArchetype : OfflineArchetype
	{
		public LanternCardArchetype()
		{
			Has(ZenAttributes.CardType, CardTypes.Lantern);
		}
	}
}
