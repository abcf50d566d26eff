/*
 * Cheat command "challengeprogress" that reads a challenge id and a progress value from its named
 * arguments and hands them to ZenChallenges. The constructor parses the arguments up front, and
 * execute later looks up ZenChallenges and applies the stored values in one step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.cheats;
using solnerex.core.data.providers;
using hydra.match.messages.outgoing;
using solnerex.core.cheats;

using hydra.match.messages.outgoing;
using zen.src;
using zen.src.challenges;

namespace game.src.cheats
{
    public class ChallengeProgressCheatCommand : Command
    {
        /// <summary>
        /// Both fields keep their defaults (-1 and 0) when the matching argument is absent, and
        /// other argument names are ignored.
        /// </summary>
        private readonly int TargetCheatId = -1;
        private readonly int Progress = 0;

        [CheatCommandConstructor("challengeprogress", true)]
        public ChallengeProgressCheatCommand(IEnumerable<Tuple<CheatArgumentDefinition, string>> cheatInput) {
            foreach (Tuple<CheatArgumentDefinition, string> input in cheatInput) {
                if (input.Item1.Name == "challengeid") {
                    // int.Parse throws FormatException on non-numeric text and OverflowException
                    // on values outside the int range.
                    TargetCheatId = int.Parse(input.Item2);
                } else if (input.Item1.Name == "progress") {
                    Progress = int.Parse(input.Item2);
                }
            }
        }

        protected override IEnumerator execute() {
            var challenges = Finder.FindOrThrow<ZenChallenges>();
            challenges.CheatChallengeProgress(Progress, TargetCheatId, TargetCheatId);
            yield return null;
        }


    }


}
