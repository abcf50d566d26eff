/*
 * When the special offer changes, each TriggeredInstantiator under this object spawns one card and
 * feeds it the composition of the archetype at the same position in the offer's CardIDs.
 */
using System.Collections.Generic;
using solnerex.core;
using solnerex.core.archetypes;
using solnerex.core.ui.moz.implementations;
using cardinal.src.landing;

namespace cardinal.src.store
{
	//============================================================================
	public class PromoCardInstantiator : Subscriber<SpecialOfferData>
	{
		//============================================================================
		protected override void modelChanged()
		{
			var archetypes = Finder.FindOrThrow<Archetypes>();
			IList<ArchetypeID> cardIDs = model.CardIDs;
			var components = GetComponentsInChildren<TriggeredInstantiator>();
			// Instantiators and card IDs are paired by index, so CardIDs needs at least as many
			// entries as there are instantiators; extra IDs are ignored.
			for(int i = 0; i < components.Length; i++)
			{
				var ti = components[i].Instantiate<SubscriptionProvider>();
				ti.Data = archetypes.All[cardIDs[i]].Composition;
				ti.gameObject.AddComponent<MozProviderSourceMarkup>();
			}
		}
	}
}
