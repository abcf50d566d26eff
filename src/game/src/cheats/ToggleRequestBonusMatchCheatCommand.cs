/*
 * Adds the 'togglerequestbonusmatch' cheat, which flips the request-bonus-match flag on the
 * MatchmakingCheats instance and logs the result. It ignores its arguments.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using cardinal.src.matchMaking;
using solnerex.core;
using solnerex.core.cheats;
using solnerex.core.commands;
using UnityEngine;

namespace game.src.cheats
{
	public class ToggleRequestBonusMatchCheatCommand : Command
	{
		#region Init
		[CheatCommandConstructor("togglerequestbonusmatch", true)]
		public ToggleRequestBonusMatchCheatCommand (IEnumerable<Tuple<CheatArgumentDefinition, string>> cheatInput)
		:
		base()
		{
			// Nothing to do here.
		}
		#endregion

		protected override IEnumerator execute()
		{
			MatchmakingCheats mm;
			Finder.FindOrThrow<MatchmakingCheats>(out mm);

			mm.ToggleRequestBonusMatch();

			// The flag is read after the toggle, so the message shows the new setting, for example
			// true when it was false before.
			Debug.Log(
				string.Format(
					"Request bonus match is now set to {0} and will apply to any Ranked PvP matches you request until you toggle it again or restart the client!",
					mm.RequestBonusMatch
					)
				);

			yield break;
		}
	}
}
