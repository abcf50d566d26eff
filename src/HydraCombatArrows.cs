/*
 * Draws combat arrows by binding the base arrow renderer's model to the match's attack-effect
 * pairs once, at Start.
 */
using UnityEngine;
using solnerex.core.data.composition;
using solnerex.core.rendererManagement;
using solnerex.core.data.providers;

public class HydraCombatArrows : ArrowsRenderer
{
	protected override void Start () 
	{
		base.Start ();
		DataProvider.Get (out match);
		// Assigned only once, so a later replacement of the Pairs object on the match would not
		// reach this renderer.
		Model = match.AttackEffects.Pairs;
	}

	private HydraMatchData match;
}
