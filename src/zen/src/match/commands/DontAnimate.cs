/*
 * Wraps a command and runs it by enumerating it directly, yielding each step it produces from this
 * command's own coroutine.
 */
using System.Collections;
using solnerex.core.commands;
using System.Collections.Generic;
using solnerex.core.animation;
using UnityEngine;

namespace zen.src.match.commands {
    public class DontAnimate : Command {

        private Command innerCommand;

        public DontAnimate(Command innerCommand) {
            this.innerCommand = innerCommand;
        }

        protected override IEnumerator execute() {
            foreach (object step in innerCommand) {
                yield return step;
            }
        }
    }
}
