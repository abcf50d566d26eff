/*
 * Fills a deck dialog from SpecialOfferDeckData. It creates one featured card through the
 * TriggeredInstantiator and one tile per card stack under tileList, and gives each one its card's
 * composition as data.
 */
using cardinal.src;
using solnerex.core.data.composition;
using solnerex.core.ui.moz.implementations;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.store.ui
{
	public class SpecialOfferDeckDialog : Subscriber<SpecialOfferDeckData>
	{
		[SerializeField]
		private TriggeredInstantiator featuredInstantiator;

		[SerializeField]
		private GameObject tileList;

		[SerializeField]
		private SubscriptionProvider cardTilePrefab;

		[SerializeField]
		private int maxCardTiles = 24;

		protected override void modelChanged()
		{
			if (model == null)
			{
				Debug.LogError("No DeckCards component could be found.", this);
				return;
			}

			// Overflow is only logged. The loop below still shows the first maxCardTiles stacks,
			// for example 24 of 30.
			if (model.CardStacks.Count > maxCardTiles)
			{
				Debug.LogError("Too many card stacks given. Cannot display them all", this);
			}

			//
			// Set the featured card
			//
			SubscriptionProvider featuredHolder = featuredInstantiator.Instantiate<SubscriptionProvider>();
			featuredHolder.Data = model.FeaturedCard.Composition;
			// The marker component is added only to the featured card, not to the tiles.
			featuredHolder.gameObject.AddComponent<MozProviderSourceMarkup>();

			//
			// Add the card stack tiles
			//
			for (int i = 0; i < model.CardStacks.Count && i < maxCardTiles; i++)
			{
				SubscriptionProvider tileHolder = GameObjectUtil.Instantiate(cardTilePrefab, tileList.transform);
				tileHolder.Data = model.CardStacks[i].Composition;
			}
		}
	}
}
