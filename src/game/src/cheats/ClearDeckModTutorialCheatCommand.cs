/*
 * Adds the 'cleardeckmodtutorial' cheat, also callable as 'cleardeckmodtut'. It sets the
 * ShowDeckModTutorial preference to false, ignores its arguments and ends at once.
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
	public class ClearDeckModTutorialCheatCommand : solnerex.core.commands.Command
	{
		[CheatCommandConstructor("cleardeckmodtutorial", true, "cleardeckmodtut")]
		public ClearDeckModTutorialCheatCommand (IEnumerable<Tuple<CheatArgumentDefinition, string>> cheatInput)
		:
		base()
		{

		}

		protected override IEnumerator execute ()
		{
			Prefs.ShowDeckModTutorial.Set(false);

			yield break;
		}
	}
}
