/*
 * Cheat command "disconnect" that ends the current session. It looks up the SessionProvider and
 * calls Terminate only when the provider reports Initialized, so running it with no active session
 * does nothing.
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
using solnerex.core.session;


namespace game.src.cheats
{
    public class DisconnectCheatCommand : Command
    {

        [CheatCommandConstructor("disconnect", true)]
        public DisconnectCheatCommand(IEnumerable<Tuple<CheatArgumentDefinition, string>> cheatInput) { }

        protected override IEnumerator execute()
        {
            SessionProvider sp;
            Finder.FindOrThrow<SessionProvider>(out sp);
            if (sp.Initialized)
            {
                sp.Terminate();
            }
            yield return null;
        }
    }
}
