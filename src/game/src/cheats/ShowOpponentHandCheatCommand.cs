/*
 * A cheat command that ignores its input. When executed, it finds the
 * CardAreaWithManualCheatReveal, throwing if there is none, and calls Reveal on it in a single
 * step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using solnerex.core;
using solnerex.core.cheats;
using solnerex.core.commands;

namespace game.src.cheats
{
	public class ShowOpponentHandCheatCommand : Command
	{

		[CheatCommandConstructor("ShowOpponentHand", true, new[]{"soh"})]
		public ShowOpponentHandCheatCommand(IEnumerable<Tuple<CheatArgumentDefinition, string>> cheatInput)
		{

		}

		protected override IEnumerator execute()
		{
			Finder.FindOrThrow<cardinal.src.match.cardAreas.CardAreaWithManualCheatReveal>().Reveal();
			yield break;
		}
	}
}
