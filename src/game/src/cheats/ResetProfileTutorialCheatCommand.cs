/*
 * Cheat command, registered as resetprofiletutorial with the alias resetproftut, that sets the
 * profile tutorial preference back to true and finishes at once, ignoring its arguments.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using cardinal.preferences;
using solnerex.core;
using solnerex.core.cheats;
using solnerex.core.commands;

namespace game.src.cheats
{
    public class ResetProfileTutorialCheatCommand : Command
	{
        [CheatCommandConstructor("resetprofiletutorial", true, "resetproftut")]
        public ResetProfileTutorialCheatCommand(IEnumerable<Tuple<CheatArgumentDefinition, string>> cheatInput)
		{
		}

        protected override IEnumerator execute()
        {
            Prefs.ShowProfileTutorial.Set(true);
			yield break;
		}
	}
}
