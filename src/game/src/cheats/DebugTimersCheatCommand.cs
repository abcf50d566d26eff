/*
 * Cheat that flips the ShowDebugTimers preference and finishes at once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using solnerex.core.cheats;
using solnerex.core.commands;
using cardinal.preferences;

namespace game.src.cheats
{
    public class DebugTimersCheatCommand : Command
    {
        [CheatCommandConstructor("debugtimers", true)]
        public DebugTimersCheatCommand(IEnumerable<Tuple<CheatArgumentDefinition, string>> cheatInput)
        {
            
        }

        protected override IEnumerator execute()
        {
            // The current value is read as a bool and its negation written back, so each run
            // toggles it.
            Prefs.ShowDebugTimers.Set(!(bool)Prefs.ShowDebugTimers);
            yield break;
        }
    }
}
