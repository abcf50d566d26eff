/*
 * Rotates the rendered tiles in player 1's hand and on the playmat board: for each, it fetches the
 * tile's visibility config and turns it about the vertical axis by quarter turns. Its layer is
 * fixed at 32.
 */
using solnerex.core.data.composition;
using solnerex.core.match;
using solnerex.core.rendererManagement;
using solnerex.core.rendererManagement.configData;
using UnityEngine;
using zen.data;
using zen.match;
using zen.src.match.data;
using System.Collections.Generic;

namespace zen.src.zen.match.pile
{
	public class OrientationRequester : RenderRequester
	{

		private ZenMatchData matchData = null;

        public OrientationRequester() { }

		protected override void  start()
		{
			base.start();
			matchData = solnerex.core.Finder.FindOrThrow<ZenMatchData>();
		}

		protected override void updateCards(IDictionary<DataComposition, VisibilityConfiguration> cards)
		{
			if (matchData.Entities != null)
			{
				foreach (EntityComponent card in matchData.Entities.Player1.Hand.Children)
				{
					orient(card, cards);
				}

				foreach (EntityComponent platform in matchData.Entities.PlaymatBoard.Children)
				{
					orient(platform, cards);
				}
			}
		}

		private void orient(EntityComponent entity, IDictionary<DataComposition, VisibilityConfiguration> cards)
		{
			VisibilityConfiguration config = getConfig(cards, entity.Composition);

			// Summing override and tile orientation gives the quarter-turn count, e.g. 1 + 2 = 3
			// turns, or 270 degrees about Y.
			int totalOrientation = entity.GetOne<OrientationOverrideData>().Orientation + entity.GetOne<WaterTileData>().Orientation;

			// Multiplies onto the rotation already in the config rather than replacing it.
			config.GetOne<VisibilityConfiguration>().Transform.rotation *= Quaternion.Euler(0, 90 * totalOrientation, 0);

		}

		public override int Layer { get { return 32; } }

	}
}
