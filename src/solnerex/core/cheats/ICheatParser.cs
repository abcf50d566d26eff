using System;
using System.Collections.Generic;
using solnerex.core.match;

namespace solnerex.core.cheats
{
    /// <summary>
    /// The game's reading of cheat arguments: an archetype given by ID or by name, and the game
    /// the cheats act on.
    /// </summary>
    public interface ICheatParser
    {
        string ParseArchetypeIDParam(string input, IEnumerable<Tuple<CheatArgumentDefinition, string>> args);

        GameID GetGameID();
    }
}
