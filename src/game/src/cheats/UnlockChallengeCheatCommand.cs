/*
 * Cheat command that reads a challengeid argument when it is built and, when executed, asks the
 * challenges service to put that challenge into its active state in one step.
 */
namespace game.src.cheats {
    using System.Collections;
    using System.Collections.Generic;
    using solnerex.core;
    using solnerex.core.cheats;
    using solnerex.core.commands;
    using zen.src.challenges;

    public class UnlockChallengeCheatCommand : Command {

        /// <summary>
        /// Stays -1 when no challengeid argument is supplied, and is then passed on unchanged.
        /// </summary>
        private int TargetCheatId = -1;
   
        [CheatCommandConstructor("unlockchallenge", true)]
        public UnlockChallengeCheatCommand(IEnumerable<System.Tuple<CheatArgumentDefinition, string>> cheatInput) {
            foreach (System.Tuple<CheatArgumentDefinition, string> pair in cheatInput) {
                if (pair.Item1.Name == "challengeid") {
                    // If challengeid appears more than once, the last value wins.
                    this.TargetCheatId = int.Parse(pair.Item2);
                }
            }
        }

        protected override IEnumerator execute() {
            ZenChallenges zc = Finder.FindOrThrow<ZenChallenges>();
            zc.CheatChallengeToActive(TargetCheatId);
            yield break;
        }
    }
}
