/*
 * Cheat command, registered as resetarenatutorial with the alias resetarenatut, that sets the
 * arena and adventure tutorial and unlock-animation preferences back to true, including the
 * store's arena unlock animation, so they show again. It ignores its cheat arguments.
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
    public class ResetArenaTutorialsCheatCommand : Command
	{
        [CheatCommandConstructor("resetarenatutorial", true, "resetarenatut")]
        public ResetArenaTutorialsCheatCommand(IEnumerable<Tuple<CheatArgumentDefinition, string>> cheatInput)
		{
		}

        protected override IEnumerator execute()
        {
            Prefs.ShowArenaCardSelectionTutorial.Set(true);
            Prefs.ShowArenaExplanationTutorial.Set(true);
            Prefs.ShowArenaLossTutorial.Set(true);
            Prefs.ShowArenaSecondCardSelectionTutorial.Set(true);
            Prefs.ShowArenaSoloUnlockAnim.Set(true);
            Prefs.ShowArenaVsUnlockAnim.Set(true);
            Prefs.ShowStoreArenaUnlockAnim.Set(true);
            Prefs.ShowArenaWinTutorial.Set(true);
            Prefs.ShowAdventureClassChoiceTutorial.Set(true);
            Prefs.ShowAdventureMercenaryPick.Set(true);
            Prefs.ShowAdventurePVEMapTutorial.Set(true);
            Prefs.ShowAdventurePVEUnlockTutorial.Set(true);
            Prefs.ShowAdventurePVPMapTutorial.Set(true);
            Prefs.ShowAdventurePVPUnlockTutorial.Set(true);
			// The coroutine ends right after the flags are set; nothing is waited on.
			yield break;
		}
	}
}
