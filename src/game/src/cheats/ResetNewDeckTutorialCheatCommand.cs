/*
 * Adds the 'resetnewdecktutorial' cheat, also callable as 'resetnewdecktut'. It sets the
 * ShowNewDeckTutorial preference to true, ignores its arguments and ends at once.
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
	public class ResetNewDeckTutorialCheatCommand : solnerex.core.commands.Command
	{
		[CheatCommandConstructor("resetnewdecktutorial", true, "resetnewdecktut")]
		public ResetNewDeckTutorialCheatCommand (IEnumerable<Tuple<CheatArgumentDefinition, string>> cheatInput)
		:
		base()
		{
			
		}

		protected override IEnumerator execute ()
		{
			Prefs.ShowNewDeckTutorial.Set(true);

			yield break;
		}
	}
}
