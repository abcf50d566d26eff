/*
 * Sequence that plays the opening draw for the mulligan. At construction it keeps every
 * EntityMovedCommand from the command list. At execution, the first move's destination gives the
 * owning player, and the moved cards are gathered. The offer path is taken when a non-observer
 * owns the cards as Player1. It picks the player stagger and the deck-to-mulligan clip; otherwise
 * it picks the opponent stagger and the deck-to-hand clip. All commands run serially before the
 * sound and the staggered animation play.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using cardinal.src.match.sequences;
using solnerex.core;
using solnerex.core.account;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.data.providers;
using solnerex.core.match;
using solnerex.core.match.commands;
using solnerex.core.match.sequence;
using solnerex.core.match.commands.messageCommands;
using solnerex.core.rendererManagement.configData;
using UnityEngine;

public class PreMulliganSequence : CardinalSequence
{
    /// <summary>
    /// Moves in list order; the full command list is still what ExecuteSerial runs.
    /// </summary>
    public readonly ReadOnlyCollection<EntityMovedCommand> Moves;

    [SequenceCommandConstructor("PreMulligan")]
    public PreMulliganSequence(SequenceID id, string name, IList<Command> sequence) : base(id, name, sequence)
    {
        var moves = new List<EntityMovedCommand>();
        foreach (Command command in sequence)
        {
            var move = command as EntityMovedCommand;
            if (move != null) moves.Add(move);
        }
        this.Moves = moves.AsReadOnly();
    }
    protected override IEnumerator executeSequence()
    {
        HydraMatchData match = DataProvider.Get<HydraMatchData>();
        AccountID player = null;

        var movedCards = new List<EntityComponent>();
        var paths = CardAnimations.Get();
        // Taken before ExecuteSerial below changes anything, then passed to GetStaggeredMove as
        // its starting set.
        var initial = SampleUtil.GetCards(MatchCardLayer.GameplayAnimation);
        foreach (EntityMovedCommand move in Moves)
        {
            // Only the first move sets the owner; with no moves, player stays null.
            if (player == null) player = match.Entities.All[move.DestinationID].OwningPlayerID;
            movedCards.Add(match.Entities.All[move.EntityID]);
        }
        var mulligan = Finder.FindOrThrow<MulliganConfig>();

        var isMulliganOffer = !match.ObserverModel.IsObserving && player == match.Player1AccountID;
        Dictionary<DataComposition, float> delays;
        AnimationClip path;

        if (isMulliganOffer)
        {
            delays = paths.GetDelaysByPositionInParent(movedCards, mulligan.PlayerFirstDrawStagger, false);
            path = paths.PlayerDeckToMulligan;
        }
        else
        {
            delays = paths.GetDelaysByPositionInParent(movedCards, mulligan.OpponentFirstDrawStagger, false);
            path = paths.OpponentDeckToHand;
        }

        // Built here but played only after every command has executed.
        var anim = paths.GetStaggeredMove(MatchCardLayer.GameplayAnimation, initial, delays, path);

        var serial = new ExecuteSerial(sequence);
        while (serial.MoveNext()) yield return serial.Current;

        if (isMulliganOffer)
        {
            AudioController.Play("Card_swoosh_initialreveal");
        }
        else
        {
            AudioController.Play("Card_mulligan_insertenemyhand");
        }

        // The sequence ends only when the animation reports Completed.
        anim.Play();
        while (!anim.Completed) yield return null;
    }
}
