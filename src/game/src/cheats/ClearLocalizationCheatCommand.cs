/*
 * Cheat command "clearloc" that takes no arguments and empties localization data when run. It
 * first clears and deletes the keys held by LocalizationDB, then clears the LocalizationProvider;
 * both are looked up through Finder.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.cheats;
using solnerex.core.data.providers;
using hydra.match.messages.outgoing;
using solnerex.core.cheats;
using hydra.match.messages.outgoing;
using zen.src;
using solnerex.core.localization;
using solnerex.core.localization.service;


namespace game.src.cheats
{
    public class ClearLocalizationCheatCommand : Command
    {

        [CheatCommandConstructor("clearloc", true)]
        public ClearLocalizationCheatCommand(IEnumerable<Tuple<CheatArgumentDefinition, string>> cheatInput) { }

        protected override IEnumerator execute()
        {
            Finder.FindOrThrow<LocalizationDB>().ClearAndDeleteKeys();
            Finder.FindOrThrow<LocalizationProvider>().Clear();
            // Yields once, so the command completes in a single step.
            yield return null;
        }
    }
}
