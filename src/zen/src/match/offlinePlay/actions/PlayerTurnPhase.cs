/*
 * Offline-match actions that script a player's turn and add guidance to it. PlayerTurnPhase yields
 * its steps in order: it renders the win condition if one exists, then queues coin, platform and
 * draw steps, and ends with OfflinePlayOrderAction. The SetAI actions add restrictions to an AI
 * player in execute and clear them in undo. Each ShowDoinker action pairs a ShowArrow with a
 * DidNewDoinkersAppear condition in a TriggerIf. Its undo removes the trigger that matches both
 * that condition and the instance's own arrow id.
 */
using System.Collections.Generic;
using System.Linq;
using solnerex.core.eventTriggers;
using solnerex.core.eventTriggers.clientActions;
using solnerex.core.match;
using offlinePlay.offlineActions;
using offlinePlay.offlineEntities;
using zen.attributes;
using zen.enums;
using zen.src.match.offlinePlay.Entities;
using zen.src.match.offlinePlay.entities;

namespace zen.src.match.offlinePlay.actions
{
	public class PlayerTurnPhase : OfflineAction
	{

		public bool HasRule (Rules rule)
		{
			return (Match as ZenOfflineMatch).HasActiveRule (rule);
		}

		public override IEnumerable<OfflineAction> execute ()
		{
			// Seats follow enumeration order: the first ZenOfflinePlayer becomes player1 and every
			// later one overwrites player2, so with three players player2 is the third.
			ZenOfflinePlayer player1 = null;
			ZenOfflinePlayer player2 = null;
			byte playerCount = 0;

			foreach(var player in Match.EntitiesOf<ZenOfflinePlayer>()){
				playerCount++;
				if (playerCount == 1) {
					player1 = player;
				} else {
					player2 = player;
				}
			}

			var winCondition = (Match as ZenOfflineMatch).winCondition;
			if (winCondition != null) {
				yield return winCondition.render ();
			}

			// Under this rule both players act in lockstep, player1 before player2 at each stage,
			// instead of only the active player.
			if (HasRule (Rules.preTilePlacement)) {

				yield return new KeepCoinForSheildPlacement (player1);
				yield return new KeepCoinForSheildPlacement (player2);
				yield return new PlayerInputAction (new PlayPlatforms (player1), player1.EntityID);
				yield return new PlayerInputAction (new PlayPlatforms (player2), player2.EntityID);
				yield return new PlayerInputAction (new DrawTilesAction (player1), player1.EntityID);
				yield return new PlayerInputAction (new DrawTilesAction (player2), player2.EntityID);
				yield return new OfflinePlayOrderAction ();
			} else {
				// The wait count is the total number of grandchildren of the active player. For
				// example, two children holding 3 and 4 entities give 7.
				var activePlayer = Match.EntityBy<OfflinePlayerEntity> ((it) => it.IsActive);
				//Used to Wait for AI to finish the map practice before playing platforms
				yield return new WaitForAIMapPractice (activePlayer.Children.Aggregate(0, (curr, next) => curr + next.Children.Count()));

				yield return new KeepCoinForSheildPlacement (activePlayer);
				yield return new PlayerInputAction (new PlayPlatforms (activePlayer), activePlayer.EntityID);
				yield return new PlayerInputAction (new DrawTilesAction (activePlayer), activePlayer.EntityID);
				yield return new OfflinePlayOrderAction ();
			}
		}
	}

	public class SetAIOrientationRestriction : OfflineAction
	{
		int[] activeOrientations;
		OfflinePlayerEntity player;

		public SetAIOrientationRestriction (OfflinePlayerEntity player ,params int[] activeOrientations)
		{
			this.activeOrientations = activeOrientations;
			this.player = player;
		}

		public override IEnumerable<OfflineAction> execute()
		{
			var zenPlayer = player as ZenAIPlayerEntity;
			// AddRange appends, so executing twice stacks duplicates. Undo clears the entire list,
			// including restrictions that came from other actions.
			zenPlayer.orientationRestrictions.AddRange (activeOrientations);
			yield break;
		}

		protected override IEnumerable<OfflineAction> undo ()
		{
			var zenPlayer = player as ZenAIPlayerEntity;
			zenPlayer.orientationRestrictions.Clear ();
			yield break;
		}
	}

	public class SetAITileRestriction : OfflineAction
	{
		Colors[] tileColors;
		OfflinePlayerEntity player;
		public SetAITileRestriction (OfflinePlayerEntity player, params Colors[] tileColors)
		{
			this.tileColors = tileColors;
			this.player = player;
		}
		public override IEnumerable<OfflineAction> execute ()
		{
			var zenPlayer = player as ZenAIPlayerEntity;
			foreach(var tile in zenPlayer.Hand.Children)
			{
				// A tile without a ColorList attribute yields an empty array, so it matches only
				// when tileColors is empty.
				var colors = (tile as OfflineAttributes).GetAttributeValue<Colors[]> (ZenAttributes.ColorList, new Colors[]{});
				// Order matters: a tile with Red, Blue does not match a restriction of Blue, Red.
				if (SequenceEqual(colors, tileColors))
				{
					zenPlayer.tileRestriction.AddRestrictions (tile.EntityID);
				}
			}
			yield break;
		}
		protected override IEnumerable<OfflineAction> undo ()
		{
			var zenPlayer = player as ZenAIPlayerEntity;
			// This clears every tile restriction on the player, not just the ones this instance
			// added.
			zenPlayer.tileRestriction.ClearRestrictions ();
			yield break;
		}

		/// <summary>
		/// Compares element by element, position by position, after a length check.
		/// </summary>
		private bool SequenceEqual (Colors[] color1, Colors[] color2)
		{
			if (color1.Length != color2.Length)
			{
				return false;
			}
			for (int counter = 0; counter < color1.Length; counter++)
			{
				if (color1[counter] != color2[counter])
				{
					return false;
				}
			}
			return true;
		}
	}

	public class ShowDoinkerOnLastTile : OfflineAction
	{
		/// <summary>
		/// Each instance gets a fresh Guid, so undo can remove only the trigger that this instance
		/// registered.
		/// </summary>
		ArrowID arrowId = new ArrowID (System.Guid.NewGuid ());
		public override IEnumerable<OfflineAction> execute ()
		{
			var tiles = Match.EntitiesOf<TilePlacement> ().ToList();
			// The arrow targets only the last TilePlacement in EntitiesOf order, which is taken as
			// the newest tile.
			var tileIds = new EntityID[]{ tiles [tiles.Count - 1].EntityID };
			var triggeringAction = new ShowArrow (arrowId, tileIds);
			yield return new TriggerIf (
				triggeringAction,
				new DidNewDoinkersAppear ()
			);
		}

		protected override IEnumerable<OfflineAction> undo ()
		{
			// Removal matches on both the condition type and this arrowId, so arrows from other
			// doinker actions stay in place.
			yield return new RemoveTrigger (new ActionTriggerType (tt => tt is DidNewDoinkersAppear, arrowId));
		}
	}

	public class ShowDoinkerOnHandPlatforms : OfflineAction
	{
		ArrowID arrowId = new ArrowID (System.Guid.NewGuid ());
		public override IEnumerable<OfflineAction> execute ()
		{
			// The player is looked up by this action's own EntityID, so the action must carry a
			// player's id.
			var player = Match.EntityByID (this.EntityID) as ZenOfflinePlayer;
			var hand = player.Hand;
			var children = new List<EntityID> ();

			foreach (var child in hand.Children)
			{
				children.Add (child.EntityID);
			}
			var triggeringAction = new ShowArrow (arrowId, children.ToArray());
			yield return new TriggerIf (
				triggeringAction,
				new DidNewDoinkersAppear ()
			);
		}

		protected override IEnumerable<OfflineAction> undo ()
		{
			yield return new RemoveTrigger (new ActionTriggerType (tt => tt is DidNewDoinkersAppear, arrowId));
		}
	}

	public class ShowDoinkerOnPlatforms : OfflineAction
	{
		ArrowID arrowId = new ArrowID (System.Guid.NewGuid ());
		public override IEnumerable<OfflineAction> execute ()
		{
			// Uses the first pond whose isActive is set, and points the arrow at each of its
			// children.
			var pond = Match.EntityBy<PondEntity> ((it) => it.isActive);

			var children = new List<EntityID> ();
			foreach (var child in pond.Children)
			{
				children.Add (child.EntityID);
			}
			var triggeringAction = new ShowArrow (arrowId, children.ToArray());
			yield return new TriggerIf (
				triggeringAction,
				new DidNewDoinkersAppear ()
			);
		}

		protected override IEnumerable<OfflineAction> undo ()
		{
			yield return new RemoveTrigger (new ActionTriggerType (tt => tt is DidNewDoinkersAppear, arrowId));
		}
	}

}
