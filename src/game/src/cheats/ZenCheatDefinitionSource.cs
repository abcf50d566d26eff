/*
 * Adds the game's client-side cheat definitions after the entries the base source supplies. Each
 * definition gives a cheat name, an empty string array, its typed arguments and the clientOnly
 * string, and cheats that take no input get an empty argument array. The names pair with the
 * CheatCommandConstructor strings on command classes, as versions and unlockchallenge do here, so
 * renaming only one side breaks that pairing.
 */
namespace game.src.cheats {
    using System.Collections.Generic;
    using solnerex.core.cheats;
    using solnerex.core.commands;

    internal class ZenCheatDefinitionSource : LocalCheatDefinitionSource {
        protected override void setupLocalDefinitions (List<CheatDefinition> definitions) {
            // Runs first, so the base definitions come ahead of these in the list.
            base.setupLocalDefinitions(definitions);
            definitions.Add(new CheatDefinition(
                "activateraycast",
                new string[] { },
                new CheatArgumentDefinition[] { }, 
                "clientOnly"));
            definitions.Add(new CheatDefinition(
                "clearloc",
                new string[] { },
                new CheatArgumentDefinition[] { },
                "clientOnly"));
            definitions.Add(new CheatDefinition(
                "disconnect",
                new string[] { },
                new CheatArgumentDefinition[] { }, 
                "clientOnly"));
            definitions.Add(new CheatDefinition(
                "requestailogging",
                new string[] { },
                new CheatArgumentDefinition[] { }, 
                "clientOnly"));
            // The single fps argument is typed Float, unlike the Int arguments of the challenge
            // cheats.
            definitions.Add(new CheatDefinition(
                "settargetfps",
                new string[] { },
                new CheatArgumentDefinition[] {
                    new CheatArgumentDefinition("fps", "", CheatArgType.Float, false),
                }, 
                "clientOnly"));
            definitions.Add(new CheatDefinition("togglefps",
                new string[] { },
                new CheatArgumentDefinition[] { },
                "clientOnly"));
            // Takes no arguments, which fits VersionsCheatCommand ignoring its input.
            definitions.Add(new CheatDefinition(
                "versions",
                new string[] { },
                new CheatArgumentDefinition[] { 
                }, 
                "clientOnly"));
            definitions.Add(new CheatDefinition(
                "resetapprater",
                new string[] { },
                new CheatArgumentDefinition[] { 
                }, 
                "clientOnly"));
            definitions.Add(new CheatDefinition(
                "popupapprater",
                new string[] { },
                new CheatArgumentDefinition[] { 
                }, 
                "clientOnly"));

            definitions.Add(new CheatDefinition("fast",
                new string[] { },
                new CheatArgumentDefinition[] { }, 
                "clientOnly"));

            definitions.Add(new CheatDefinition("slow",
                new string[] { },
                new CheatArgumentDefinition[] { }, 
                "clientOnly"));

            // The argument name challengeid must match the string UnlockChallengeCheatCommand
            // looks for; if they differ, that command keeps its default id of -1.
            definitions.Add(new CheatDefinition(
                "unlockchallenge",
                new string[] { },
                new CheatArgumentDefinition[] {
                    new CheatArgumentDefinition("challengeid", "", CheatArgType.Int, false),
                },
                "clientOnly"));
            // Takes two Int arguments, a challenge id and a progress value.
            definitions.Add(new CheatDefinition(
                "challengeprogress",
                new string[] { },
                new CheatArgumentDefinition[] {
                    new CheatArgumentDefinition("challengeid", "", CheatArgType.Int, false),
                    new CheatArgumentDefinition("progress", "", CheatArgType.Int, false),
                },
                "clientOnly"));
        }
    }
}
