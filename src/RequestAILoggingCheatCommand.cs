/*
 * Registers the "requestailogging" cheat, whose coroutine fetches the session provider and cheats
 * services, then writes one RequestAILogging message.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.providers;
using hydra.match.messages.outgoing;

using hydra.match.messages.outgoing;
using zen.src;
using solnerex.core.session;
using solnerex.core.cheats;


/// <summary>
/// Asks the server for AI logs of the game id the cheat parser reports.
/// </summary>
public class RequestAILoggingCheatCommand : Command
{

    /// <summary>
    /// The parsed cheat arguments are ignored, because the game id is read from the cheat parser
    /// when the command runs.
    /// </summary>
    [CheatCommandConstructor("requestailogging", true)]
    public RequestAILoggingCheatCommand(IEnumerable<Tuple<CheatArgumentDefinition, string>> cheatInput) { }

    protected override IEnumerator execute()
    {

        SessionProvider sessionProvider;
        Finder.FindOrThrow<SessionProvider>(out sessionProvider);
        Cheats c;
        Finder.FindOrThrow<Cheats>(out c);
        // The game id is fetched at this point, not stored earlier.
        sessionProvider.Write(new RequestAILogging(c.CheatParser.GetGameID()));
        // Yields once so the coroutine finishes after sending.
        yield return null;
    }
}
