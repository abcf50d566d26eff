using System.Collections;
using System.Collections.Generic;
using cardinal.src.match.sequences;
using solnerex.core;
using solnerex.core.account;
using solnerex.core.commands;
using solnerex.core.match.commands;
using solnerex.core.match.sequence;
using zen.src.match.animations.commands;
using UnityEngine;
using zen.src.match.monobehaviours;
using solnerex.core.networking;
using solnerex.core.util;
using zen.src.prefabs;
using zen.src.preferences;
using zen.src.challenges.definitions;
using zen.src.challenges.events;
using zen.enums;
using zen.match;
using zen.attributes;
using zen.data;

namespace zen.src.match.sequences.zenCommands
{
	/// <summary>
	/// The turn passing to a player: runs the sequence's commands one after another and starts the
	/// player's turn with no tile placed yet; a turn of player one starts for the challenges too,
	/// with the lanterns they hold by colour.
	/// </summary>
	public class PassToPlayerSequence : ZenSequence
	{
		[SequenceCommandConstructor("PassToPlayer")]
		public PassToPlayerSequence (SequenceID id, string name, IList<Command> sequence) : base (id, name, sequence)
		{
		}

		protected override IEnumerator executeSequence ()
		{
			foreach (var command in sequence)
			{
				yield return command.Execute ();
			}

			var data = Finder.FindOrThrow<ZenMatchData> ();
			var player = data.Entities.GetPlayerEntities (data.Entities.Playmat.GetAttribute<AccountID> (ZenAttributes.CurrentTurnPlayer).Value);
			player.Player.GetOne<PlayerData> ().PlacedTileThisTurn = false;
			if (player == data.Entities.Player1)
			{
				new TurnStartedEvent ().Fire ();
				new BeginATurnWithLanternsEvent (new Dictionary<Colors, int> {
					{ Colors.White, player.LanternsWhite.Children.Count }, { Colors.Blue, player.LanternsBlue.Children.Count },
					{ Colors.Red, player.LanternsRed.Children.Count }, { Colors.Green, player.LanternsGreen.Children.Count },
					{ Colors.Black, player.LanternsBlack.Children.Count }, { Colors.Orange, player.LanternsOrange.Children.Count },
					{ Colors.Purple, player.LanternsPurple.Children.Count }, { Colors.Rainbow, player.LanternsWild == null ? 0 : player.LanternsWild.Children.Count },
				}).Fire ();
			}
		}
	}
}
