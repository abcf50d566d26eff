/*
 * Adds the 'clearnewtags' cheat, which finds the CardinalNewArchetypes instance and calls its
 * ClearNewTags. It ignores its arguments and ends after that one call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using solnerex.core;
using solnerex.core.cheats;
using solnerex.core.commands;

namespace game.src.cheats
{
    public class ClearNewTagsCheatCommand : solnerex.core.commands.Command
    {
		[CheatCommandConstructor("clearnewtags", true)]
		public ClearNewTagsCheatCommand (IEnumerable<Tuple<CheatArgumentDefinition, string>> cheatInput)
			:
			base()
		{
			// nothing to do here.
		}

        protected override IEnumerator execute()
        {
			Finder.FindOrThrow<CardinalNewArchetypes>().ClearNewTags();

            yield break;
        }
    }
}
