/*
 * Declares an offline archetype that gives its entities the Petal card type attribute.
 */
using offlinePlay.offlineEntities;

using UnityEngine;
using zen.attributes;
using zen.enums;

namespace zen.src.match.offlinePlay.archetypes
{
	public class PetalArchetype : OfflineArchetype
	{
		public PetalArchetype ()
		{

			Has<CardTypes?>(LotusAttributes.CardType,CardTypes.Petal);
		}
	}
}
