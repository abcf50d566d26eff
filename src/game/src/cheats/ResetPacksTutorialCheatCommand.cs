/*
 * Adds the 'resetpackstutorial' cheat, also callable as 'resetpackstut'. It sets ShowPackTutorial
 * to true, which PacksTutorial checks when it starts, so the pack tutorial can run again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using solnerex.core.cheats;
using solnerex.core.commands;
using solnerex.core.settings;
using cardinal.preferences;

namespace game.src.cheats
{
	public class ResetPacksTutorialCheatCommand : solnerex.core.commands.Command
	{
		[CheatCommandConstructor("resetpackstutorial", true, "resetpackstut")]
		public ResetPacksTutorialCheatCommand (IEnumerable<Tuple<CheatArgumentDefinition, string>> cheatInput)
		:
		base()
		{
			
		}

		protected override IEnumerator execute ()
		{
			Prefs.ShowPackTutorial.Set(true);

			yield break;
		}
	}
}
