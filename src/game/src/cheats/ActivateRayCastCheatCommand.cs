/*
 * Cheat command registered as "activateraycast" that makes sure a RayCastTester exists in the
 * scene. It takes no arguments; when run, it looks the tester up through Finder and creates one
 * only when that lookup fails.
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
using UnityEngine;
using solnerex.core.diagnostics;




namespace game.src.cheats
{
    public class ActivateRayCastCheatCommand : Command
    {
        [CheatCommandConstructor("activateraycast", true)]
        public ActivateRayCastCheatCommand(IEnumerable<Tuple<CheatArgumentDefinition, string>> cheatInput) {

        }

        protected override IEnumerator execute()
        {
            RayCastTester raytester;
            if (Finder.TryFind<RayCastTester>(out raytester) == false)
            {
                // This runs only when no tester was found, so each run adds at most one
                // GameObject.
                raytester = new GameObject("RayCastTest").AddComponent<RayCastTester>();
                raytester.tag = "FastFind";
            }
            // Yields once, so the command finishes in a single step.
            yield return null;
        }
    }
}
