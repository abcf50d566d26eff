/*
 * Adds the 'resetdeckmodtutorial' cheat, also callable as 'resetdeckmodtut'. It sets the
 * ShowDeckModTutorial preference back to true, ignores its arguments and ends at once.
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
	public class ResetDeckModTutorialCheatCommand : solnerex.core.commands.Command
	{
		[CheatCommandConstructor("resetdeckmodtutorial", true, "resetdeckmodtut")]
		public ResetDeckModTutorialCheatCommand (IEnumerable<Tuple<CheatArgumentDefinition, string>> cheatInput)
		:
		base()
		{
			
		}

		protected override IEnumerator execute ()
		{
			Prefs.ShowDeckModTutorial.Set(true);

			yield break;
		}
	}
}
