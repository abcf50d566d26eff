using cardinal.src.match.sequences;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.match;
using solnerex.core.match.commands;
using solnerex.core.match.commands.messageCommands;
using solnerex.core.match.sequence;
using solnerex.core.platform;
using System.Collections;
using System.Collections.Generic;
using zen.attributes;
using zen.enums;
using zen.match;
using zen.src.challenges.definitions;
using zen.src.challenges.events;
using zen.src.match.animations.commands;
using zen.src.match.monobehaviours;

namespace zen.src.match.sequences.zenCommands
{
	/// <summary>
	/// Plays a card trade, then reports a challenge event for each card the player receives (and
	/// for the last one of a colour taken from the supply) and a lantern event sorted by the
	/// colors received.
	/// </summary>
	public class TradeCardsSequence : ZenSequence
	{
		[SequenceCommandConstructor("TradeCards")]
		public TradeCardsSequence (SequenceID id, string name, IList<Command> sequence) : base (id, name, sequence)
		{
		}

		// OVERRIDE - Map colors on exchange.
		protected override IEnumerator executeSequence ()
		{
			// Where each lantern comes from, for the last one of a colour taken from the supply.
			var sources = new Dictionary<EntityMovedCommand, EntityComponent> ();
			foreach (var move in GetAll<EntityMovedCommand> ())
			{
				sources[move] = move.Entity.Parent;
			}

			yield return CommandUtil.Execute (new ZenSerialSequenceCommand (sequence, context));

			var colors = new Dictionary<Colors, int> ();

			foreach (var g in sequence)
			{
				var command = g as EntityMovedCommand;
				// Looked up once per command; the result does not change inside the loop.
				var data = Finder.FindOrThrow<ZenMatchData> ();
				if (command != null)
				{
					// CHALLENGE: trade 1 card
					if (command.Destination.Parent.EntityID == data.Entities.Player1.Player.EntityID)
					{
						// One exchange event per card that lands in any player pile, whatever its
						// color.
						new MadeExchangeEvent (1).Fire ();
						if (sources[command].Children.Count == 0)
						{
							new LastBankLanternTaken (command.Entity.GetAttribute<Colors?> (ZenAttributes.Color).Value.GetValueOrDefault ()).Fire ();
						}
						if (data.Entities.Player1.LanternsBlack.EntityID == command.DestinationID)
						{
							// Each lantern of a color adds one to that color's count for this trade.
							countLantern (colors, Colors.Black);
						}
						else if (data.Entities.Player1.LanternsBlue.EntityID == command.DestinationID)
						{
							countLantern (colors, Colors.Blue);
						}
						else if (data.Entities.Player1.LanternsGreen.EntityID == command.DestinationID)
						{
							countLantern (colors, Colors.Green);
						}
						else if (data.Entities.Player1.LanternsOrange.EntityID == command.DestinationID)
						{
							countLantern (colors, Colors.Orange);
						}
						else if (data.Entities.Player1.LanternsPurple.EntityID == command.DestinationID)
						{
							countLantern (colors, Colors.Purple);
						}
						else if (data.Entities.Player1.LanternsRed.EntityID == command.DestinationID)
						{
							countLantern (colors, Colors.Red);
						}
						else if (data.Entities.Player1.LanternsWhite.EntityID == command.DestinationID)
						{
							countLantern (colors, Colors.White);
						}
						else if (data.Entities.Player1.LanternsWild.EntityID == command.DestinationID)
						{
							countLantern (colors, Colors.Rainbow);
						}
					}
				}
			}
				
			// Two or more distinct colors, or any wild lantern, count as an emperor exchange. Red
			// plus blue counts, and so does wild alone; a single red does not.
			if (colors.Count >= 2 || colors.Keys.Contains (Colors.Rainbow))
			{
				new ReceiveLanternsEvent (colors, "EmperorExchange").Fire ();
			}
			else
			{
				new ReceiveLanternsEvent (colors, "StandardExchange").Fire ();
			}

			var provider = Finder.FindOrThrow<AnchorProvider> ();
			var animator = provider.BankRoot;

			animator.SetBool("Presented", false);
			animator.SetBool("CloseOnClick", true);

			while (true)
			{
				if (animator.GetCurrentAnimatorStateInfo(0).IsName("Unpresented"))
				{
					// This version has no console platform (where the animator stayed enabled).
					animator.enabled = false;
					
					break;
				}

				yield return null;
			}
			provider.bankShown = false;
			yield break;
		}

		/// <summary>
		/// Adds one lantern of the color to this trade's count.
		/// </summary>
		private static void countLantern (Dictionary<Colors, int> colors, Colors color)
		{
			int count;
			colors.TryGetValue (color, out count);
			colors[color] = count + 1;
		}
	}
}
