/*
 * A list card area that turns face down any card whose entity is not yet introduced.
 */
using solnerex.core.data.composition;
using solnerex.core.layout;
using solnerex.core.match;
using UnityEngine;

public class FlipIntroduceArea : ListCardArea
{
	protected override LocalTransform mutateTransform( DataComposition card, LocalTransform t )
	{
		var output = base.mutateTransform( card, t );
		EntityComponent entity;
		if( card.TryGetOne( out entity ) )
		{
			if( !entity.Introduced )
			{
				// A 180 degree turn about the local forward axis flips the card over.
				output.rotation = output.rotation*Quaternion.Euler( Vector3.forward*180 );
			}
		}

		return output;
	}
}
