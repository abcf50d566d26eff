/*
 * Lays out player 1's hand tiles in a row along this object's local x axis, scaled by tileScale,
 * and picks each tile's display mode from whether it has a platform image. Runs on layer 16.
 */
using solnerex.core.data.composition;
using solnerex.core.match;
using solnerex.core.rendererManagement;
using solnerex.core.rendererManagement.configData;
using System.Collections.Generic;
using UnityEngine;
using zen.data;
using zen.match;
using DisplayMode = zen.match.renderer.ModeConfig.DisplayMode;

namespace zen.src.zen.match.pile
{
	public class PlayerHandArea : RenderRequester
	{
		[SerializeField]
		private Vector3 tileScale = Vector3.one;
		[SerializeField]
		private float spacing = 1;

		private ZenMatchData matchData = null;

		public PlayerHandArea() { }

		protected override void start()
		{
			base.start();
			matchData = solnerex.core.Finder.FindOrThrow<ZenMatchData>();
		}

		protected override void updateCards(IDictionary<DataComposition, VisibilityConfiguration> cards)
		{
			if (matchData.Entities != null)
			{
				foreach (EntityComponent tile in matchData.Entities.Player1.Hand.Children)
				{
					VisibilityConfiguration config = getConfig(cards, tile);
					VisibilityConfiguration vis = config.GetOne<VisibilityConfiguration>(); 
					// The offset is SlotPosition times spacing, e.g. slot 2 with spacing 1.5 sits
					// 3 units right, then converted to world space through this transform.
					vis.Transform = new LocalTransform(Vector3.right * tile.GetOne<WaterTileData>().SlotPosition * spacing, tileScale, Quaternion.identity)
											.ToGlobal(transform);
					vis.Show = true;
					// Tiles without a platform image show PondLanterns; others show
					// PondPlatformLanterns.
					if (string.IsNullOrEmpty(tile.GetOne<WaterTileData>().PlatformImage))
					{
						config.GetOne<global::zen.match.renderer.ModeConfig>().Mode = DisplayMode.PondLanterns;
					}
					else
					{
						config.GetOne<global::zen.match.renderer.ModeConfig>().Mode = DisplayMode.PondPlatformLanterns;
					}
				}
			}
		}

		public override int Layer { get { return 16; } }

	}
}
