/*
 * Starts each command by calling Execute instead of yielding it, then waits stagger seconds (0.2
 * by default) before starting the next, so the commands overlap; a wait also follows the last one.
 */
using System.Collections;
using System.Collections.Generic;
using solnerex.core.commands;
using UnityEngine;

namespace zen.src.match.animations.commands {
    public class RunCommandsStaggered : Command {
        private IEnumerable<Command> commands;
        private float stagger;

        public RunCommandsStaggered(IEnumerable<Command> commands, float stagger = 0.2f) {
            this.commands = commands;
            this.stagger = stagger;
        }

        protected override IEnumerator execute() {
            foreach (var command in commands) {
                command.Execute();
                yield return new WaitForSeconds(this.stagger);
            }
        }
    }
}
