/*
 * Archetype for dedication tokens: sets the card type and stores points, dedication type, minimum
 * player count (default 2) and an expansion-only flag (default false).
 */
using offlinePlay.offlineEntities;
using offlinePlay.offlineActions;
using zen.enums;
using zen.attributes;

namespace zen.src.match.offlinePlay.archetypes
{
	public class DedicationCardArchetype : OfflineArchetype
	{
		public DedicationCardArchetype(int points, DedicationTypes dedicationType, int minPlayers = 2, bool expansionOnly = false)
		{
			Has(ZenAttributes.CardType, CardTypes.DedicationToken);
			Has(ZenAttributes.Points, points);
			Has(ZenAttributes.DedicationType, dedicationType);
			Has(ZenAttributes.MinPlayers, minPlayers);
			Has(ZenAttributes.ExpansionOnly, expansionOnly);
		}
	}
}
