/*
 * Cheat command "togglefps" that flips the visibility of the on-screen text diagnostic display. It
 * takes no arguments; when run, it searches the scene for a TextDiagnosticDisplay and inverts that
 * display's Visible flag.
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
using solnerex.core.diagnostics;




namespace game.src.cheats
{
    public class ToggleFPSCheatCommand : Command
    {
        [CheatCommandConstructor("togglefps", true)]
        public ToggleFPSCheatCommand(IEnumerable<Tuple<CheatArgumentDefinition, string>> cheatInput) {

        }

        protected override IEnumerator execute()
        {
            solnerex.core.diagnostics.TextDiagnosticDisplay diag = UnityEngine.Object.FindObjectOfType<solnerex.core.diagnostics.TextDiagnosticDisplay>();
            // FindObjectOfType returns null when there is no active display, and in that case the
            // command does nothing.
            if (diag != null)
            {
                diag.Visible = !diag.Visible;
            }
            yield return null;
        }
    }
}
