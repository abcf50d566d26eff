/*
 * Sends ripples from a water tile to the board tiles in the 3×3 block around its coordinates,
 * split into strong and weak sets; each tile gets a curve command of that flavour starting and
 * ending at the source tile's endpoint. SetContext must supply the context first, since the curves
 * are built from it.
 */
using System.Collections;
using System.Collections.Generic;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.match;
using zen.data;
using zen.match;
using zen.src.match.animations.commands;
using zen.src.prefabs;

namespace zen.src.match.sequences.zenCommands
{
	public class PlaySecondaryRipples : Command, IObserveZenContext
	{
		private EntityComponent entity;
		private ZenKabbageContext context;

		public PlaySecondaryRipples(EntityComponent entity)
		{
			this.entity = entity;
		}

		protected override IEnumerator execute ()
		{
			var coordinates = entity.GetOne <WaterTileData> ().Coordinates;
			var weakRipples = new List<EntityComponent> ();
			var strongRipples = new List<EntityComponent> ();
			var data = Finder.FindOrThrow<ZenMatchData> ();
			foreach (var tile in data.Entities.PlaymatBoard.Children)
			{
				if (tile != entity)
				{
					var tileCoords = tile.GetOne<WaterTileData> ().Coordinates;
					if (tileCoords.x >= (coordinates.x - 1) && tileCoords.x <= (coordinates.x + 1) && tileCoords.y >= (coordinates.y - 1) && tileCoords.y <= (coordinates.y + 1))
					{
						// Sharing a row or column means an orthogonal neighbour, which is strong;
						// the rest are diagonal, which is weak. From (2,2), (2,3) is strong and
						// (3,3) is weak.
						if (tileCoords.x == coordinates.x || tileCoords.y == coordinates.y)
						{
							strongRipples.Add (tile);
						}
						else
						{
							weakRipples.Add (tile);
						}
					}
				}
			}
			foreach (var tile in strongRipples)
			{
				CommandUtil.Execute (new RunCommandsInCurve(tile, context.WithStart(ZenEndPoints.EndPointFor(entity)).WithEnd(ZenEndPoints.EndPointFor(entity)).WithFlavor(ZenKabbageFlavors.StrongRipple), new Command[0]));
			}
			foreach (var tile in weakRipples)
			{
				CommandUtil.Execute (new RunCommandsInCurve(tile, context.WithStart(ZenEndPoints.EndPointFor(entity)).WithEnd(ZenEndPoints.EndPointFor(entity)).WithFlavor(ZenKabbageFlavors.WeakRipple), new Command[0]));
			}

			// The curve commands are not yielded, so this command ends without waiting for them.
			yield break;
		}

		public void SetContext (ZenKabbageContext context)
		{
			this.context = context;
		}
	}
}
