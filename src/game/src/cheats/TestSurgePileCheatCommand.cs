/*
 * Adds the 'testsurgepile' cheat, which moves the first card in player 1's hand to player 1's
 * surge start pile. It finds the match data, logs the IDs of the card and the pile, and sends an
 * EntityMovedCommand to the CommandExecutor to make the move.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using solnerex.core.cheats;
using solnerex.core.commands;
using solnerex.core;
using solnerex.core.match;
using solnerex.core.match.commands.messageCommands;

namespace game.src.cheats
{
    public class TestSurgePileCheatCommand : solnerex.core.commands.Command
    {
		[CheatCommandConstructor("testsurgepile", true)]
        public TestSurgePileCheatCommand(IEnumerable<Tuple<CheatArgumentDefinition, string>> cheatInput)
            :
            base()
        {
            // nothing to do here.
        }

        protected override IEnumerator execute()
        {
            // Move first hand card to surge start pile.
            HydraMatchData data;
            Finder.FindOrThrow<HydraMatchData>(out data);
            
            // Reading index 0 means player 1's hand must hold at least one card when the cheat
            // runs.
            EntityID firstCard = data.Entities.Player1.Hand.Children[0].EntityID;
            EntityID surgePile = data.Entities.Player1.SurgeStartPile.EntityID;

            Debug.Log(string.Format("Cheat moving hand item to surge pile: {0} to {1}.", firstCard, surgePile));
            EntityMovedCommand cmd = new EntityMovedCommand(firstCard, surgePile);
            Finder.FindOrThrow<CommandExecutor>().Execute(cmd);
            
            yield break;
        }
    }
}
