using System.Collections;
using System.Collections.Generic;
using System.Linq;
using cardinal;
using cardinal.attributes;
using cardinal.match.commands;
using cardinal.src.match.commands;
using cardinal.src.match.commands.effectCommands;
using cardinal.src.match.effects;
using cardinal.src.match.messages.effects;
using cardinal.src.match.sequences;
using UnityEngine;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.data.providers;
using solnerex.core.match;
using solnerex.core.match.commands;
using solnerex.core.match.sequence;
using solnerex.core.rendererManagement;
using solnerex.core.rendererManagement.configData;
using hydra;
using hydra.attributes;
using hydra.enums;
using hydra.match;
using hydra.match.commands;
using solnerex.core.match.commands.messageCommands;


/// <summary>
/// Sequence used to play an animation whenever a card is drawn from the deck to the hand.
/// </summary>
public class DrawSequence : CardinalSequence
{
	public readonly EntityMovedCommand Move;
    public bool IsKnownCard = false;

	private PortalCardEffect portalVFX;

	/// <summary>
	/// Only the first portal effect is kept; any later one is logged and dropped.
	/// </summary>
	public PortalCardEffect PortalVFX
	{
		set
		{
			if (portalVFX == null)
			{
				portalVFX = value;
			}
			else
			{
				Debug.LogWarning("Received extraneous PortalCardEffect in PlayCardSequence!");
			}
		}
	}

	[SequenceCommandConstructor("Draw")]
	public DrawSequence(SequenceID id, string name, IList<Command> sequence)
		: base(id, name, sequence)
	{
		foreach (var comm in sequence)
		{
			var move = comm as EntityMovedCommand;
			if (move != null)
			{
				if (Move == null)
				{
					Move = move;
				}
				else
				{
					// Only the first move is animated; any extra moves still run, but without an
					// animation.
					Debug.LogError("Multiple EntityMoved messages in Draw sequence! We can't handle this!");
				}
			}

			var portalCommand = comm as PortalCardEffectCommand;
			if (portalCommand != null && portalVFX == null)
			{
				PortalVFX = portalCommand.Effect;
			}
		}
	}

	protected override IEnumerator executeSequence()
	{
        if (Move == null)
        {
            Debug.LogWarning("Playing a draw sequence with no move action.");
        }

		for (int i = 0; i < sequence.Count; ++i)
		{
			Command command = sequence[i];
			if (command == Move)
			{
				HydraMatchData match = DataProvider.Get<HydraMatchData>();
				MoveAnimations moves = Finder.FindOrThrow<MoveAnimations>();
				EntityComponent destination = match.Entities.All[Move.DestinationID];
				EntityComponent card = match.Entities.All[Move.EntityID];
				
				// A card counts as the player's draw only if player 1 controls it and it is not
				// going to player 2's zone.
				bool player1 = card.GetOne<ControllingPlayerData>().ControlledByPlayer1 && destination.OwningPlayerID != match.Player2AccountID;
				
				bool botComp = false;
				
				// the next command is what processes control. after the command is ran this state is no longer valid.
				PlayDrawEffect playdraw = new PlayDrawEffect(player1, botComp);
				
				bool destinationIsDiscard = EntityUtil.IsDiscard(destination);
				bool cardDiscarded = EntityUtil.IsDiscard(card.Parent);
				// A card that came from a discard pile is shown to both players; otherwise only
				// player 1's draws are revealed.
				bool present = player1 || cardDiscarded;
				
				// where does the card go for reveal?
				CardPresentArea presentArea = player1 ? match.Player1PresentRight : match.PresentCenter;
				
				MatchCurves.EndPoint? origin, dest;
				moves.GetEndPoints(Move, out origin, out dest);
				
				// A draw that lands in the discard pile means the hand was full, so the card is
				// shown and then milled with a feedback message.
				if(destinationIsDiscard)
				{
					string flash = player1 ? "match.failfeedback.handisfull" : "match.failfeedback.opponenthandisfull";
					command = new DrawThenMill(card, presentArea, command, player1, flash);
				}
				else if(present)
				{
					PresentCommand p_comm = new PresentCommand(card, Move.DestinationID, presentArea, command, portalVFX);
					
					// card already known, speed up blip-on
					if(IsKnownCard)
					{
						p_comm.ManualStartCurve = CardAnimations.Get().FastPlayerDrawPresent;
					}
					
					command = p_comm;
				}
				
				// animate to (draw) or from (mill) the reveal area
				else
				{
					// Unrevealed opponent draws just move along the curve after the state change.
					command = new ExecuteSerial(command, moves.GetAnim(card, origin.Value, dest.Value, MatchCardLayer.GameplayAnimation));
				}
				
				// we wait until execution to play this so that if there is an error in the played sequence we don't
				// play the playdraw FX.
				command = new ExecuteParallel(command, playdraw);
			}
			while (command.MoveNext())
			{
				yield return command.Current;
			}
		}
	}
}
