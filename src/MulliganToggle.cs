using System.Collections;
using System.Collections.Generic;
using cardinal.match.data;
using solnerex.core;
using solnerex.core.data.composition;
using solnerex.core.data.providers;
using solnerex.core.rendererManagement;
using solnerex.core.rendererManagement.configData;
using ids = solnerex.core.ids;
using UnityEngine;
using solnerex.core.commands;

/// <summary>
/// Turn on or off the player hand.  Currently only used for debugging.
/// Because we are animating from the hand out, and back into the hand, the
/// card indices are likely to be confused.  We temporary push the already updated cards
/// with their last active X/Y coordinates to force the right orders in the hand.
/// </summary>
public class MulliganToggle : Command, IRenderRequester
{
	IDictionary <DataComposition, VisibilityConfiguration> initial;

	protected override IEnumerator execute()
	{
		// Only acts while the mulligan is active; otherwise the command completes at once without
		// touching cards or renderers.
		HydraMatchData match = DataProvider.Get <HydraMatchData>();
		if (match.Mulligan.Active)
		{
			bool			newValue = !match.Mulligan.Minimized;
			// Snapshot of each card's pose before the toggle, reused every render pass to pin
			// cards in place until the staggered move starts.
			initial = SampleUtil.GetCards(MatchCardLayer.GameplayAnimation);

			//synchronously transform the sample to it's loc/rot at the last swap in the hand
			CardAnimations				paths = CardAnimations.Get();
			MulliganConfig 				mulligan = Finder.FindOrThrow <MulliganConfig>();
			match.Mulligan.Minimized = newValue;
			// While registered, UpdateCards overwrites the new layout with the snapshot so cards
			// don't jump before animating.
			Finder.FindOrThrow<RendererManager>().Register(this);	//override the sample positions
			// The one-frame wait lets the minimized state reach the hand layout, so the move
			// targets the new positions.
			yield return null;		//wait for a frame to apply the data provider state and move the cards back

			// Stagger follows each card's order among the hand's children, so cards land in hand
			// order.
			IDictionary<DataComposition, float>	delays = paths.GetDelaysByPositionInParent(match.Entities.Player1.Hand.Children, mulligan.PlayerMoveHandStagger, false);

			CardPathsAnimation up = paths.GetStaggeredMove(MatchCardLayer.GameplayAnimation, initial,
				delays, paths.PlayerMulliganToHand);
			AudioController.Play(mulligan.PlayerMulliganToHandSound);
			up.Play();
			// Unregistering after Play hands pose control to the animation; unregistering earlier
			// would let cards snap for a frame.
			Finder.FindOrThrow<RendererManager>().Unregister(this);
			while (!up.Completed)
			{
				yield return null;
			}
		}
	}

	void IRenderRequester.UpdateCards(IDictionary<DataComposition, VisibilityConfiguration> cards)
	{
		// Every snapshot key is indexed into the incoming cards, so a card missing from that
		// dictionary throws.
		foreach (KeyValuePair<DataComposition, VisibilityConfiguration> pair in initial)
		{
			cards[pair.Key].Transform = pair.Value.Transform;
		}
	}

	int IRenderRequester.Layer => 3;
}
