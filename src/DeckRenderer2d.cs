/*
 * Deck renderer whose dirtyUpdate is empty and does not call the base, so no dirty-update work
 * runs here.
 */
using solnerex.core;
using solnerex.core.archetypes;
using solnerex.core.data.composition;
using solnerex.core.deck;

using hydra.attributes;
using hydra.enums;

using cardinal.src;
using cardinal.src.data;
using cardinal.src.commerce;
using cardinal.src.commerce.permits;

public class DeckRenderer2d : SubscriptionItemRenderer
{
	protected override void dirtyUpdate()
    {
	}
}
