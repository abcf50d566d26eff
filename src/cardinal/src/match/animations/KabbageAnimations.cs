/*
 * Builds secondary animation contexts for cards that must shift when a card moves. These are the
 * siblings it leaves in its current parent and the children already in its destination. Each one
 * gets a copy of the moving card's context flavoured as Secondary. When the container has an end
 * point, that copy is pinned to start and end at it.
 */
using System.Collections.Generic;

using UnityEngine;

using cardinal.src.prefabs;

using solnerex.core.data.composition;
using solnerex.core.ids;
using solnerex.core.match;

using hydra.match;


namespace cardinal.src.match.animations
{
	public static class KabbageAnimations
	{
		public static void GetSecondaries(KabbageContext context, EntityComponent card, EntityID destination, HydraEntities entities, MoveAnimations endPoints, IDictionary<DataComposition, KabbageContext> secondaries)
		{
			if (card.Parent != null && card.Parent.Children.Count > 0)
			{
				var shiftContext = getShiftContext(context, endPoints.GetEndPoint(card.Parent.EntityID));
				foreach (var child in card.Parent.Children)
				{
					if (card != child)
					{
						// IDictionary.Add rejects a key that is already present, so each child
						// must be added at most once per call.
						secondaries.Add(child, shiftContext);
					}
				}
			}

			EntityComponent destinationEntity;
			// Skipping the case where the destination is the card's own parent keeps its siblings
			// from being added a second time. With no end point for the destination, the context
			// keeps the original start and end.
			if (destination != null && entities.All.TryGetValue(destination, out destinationEntity) && destinationEntity != card.Parent && destinationEntity.Children.Count > 0)
			{
				var shiftContext = getShiftContext(context, endPoints.GetEndPoint(destinationEntity.EntityID));
				foreach (var child in destinationEntity.Children)
				{
					if (card != child)
					{
						secondaries.Add(child, shiftContext);
					}
				}
			}
		}

		private static KabbageContext getShiftContext(KabbageContext context, MatchCurves.EndPoint? position)
		{
			var retVal = context.WithFlavor(KabbageFlavors.Secondary);
			if (position.HasValue)
			{
				// Start and end are set to the same point, so the secondary animation targets the
				// container's end point instead of travelling between two places.
				retVal = retVal.WithStart(position.Value).WithEnd(position.Value);
			}
			return retVal;
		}
	}
}
