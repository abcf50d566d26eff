/*
 * Turns a cheat argument into an archetype ID string, and supplies the current match's game ID to
 * the cheat system. Input is tried first as a GUID, then as a loose, case-insensitive name search
 * over non-premium card archetypes. The archetype registry is looked up on the first parse and
 * kept in a field. An empty string is returned when neither attempt matches.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using solnerex.core;
using solnerex.core.archetypes;
using solnerex.core.ids;
using solnerex.core.localization;
using solnerex.core.match;
using solnerex.core.util;
using solnerex.core.cheats;
using solnerex.core.data;

public class CardinalCheatParser : ICheatParser
{
    /// <summary>
    /// Archetype registry, filled on the first call to ParseArchetypeIDParam; the name search reads
    /// it and relies on it already being set.
    /// </summary>
    private Archetypes archetypes;

    public string ParseArchetypeIDParam(string input, IEnumerable<Tuple<CheatArgumentDefinition, string>> args)
    {
        if (archetypes == null)
        {
            Finder.FindOrThrow(out archetypes);
        }
        
        ArchetypeID archId;
        // The GUID check runs first and does not look the ID up, so any well-formed GUID is
        // returned as is and is never treated as a name.
        if (tryParseArchetypeId(input, out archId))
        {
            return archId.ToString();
        }
        else if (tryParseArchetypeName(input, out archId))
        {
            return archId.ToString();
        }
        
        return string.Empty;
    }

    private bool tryParseArchetypeId(string cheatInput, out ArchetypeID archID)
    {
        if (ConvertUtil.IsGuid(cheatInput))
        {
            archID = new ArchetypeID(cheatInput);
            return true;
        }
    
        archID = null;
        return false;
    }

    private bool tryParseArchetypeName(string cheatInput, out ArchetypeID archId)
    {
        var parts = cheatInput.Split(' ');
        // Each space-separated word becomes a regex fragment joined by '.+', so 'fire bolt'
        // becomes 'fire.+bolt'. That matches any name containing 'fire', then at least one
        // character, then 'bolt', in that order and ignoring case.
        var querry = StringUtil.JoinString(parts, ".+");
        var regex = new Regex(querry, RegexOptions.IgnoreCase);
        var cards = archetypes.All
            .Where(x => x.Value.Has<HydraCardTypeData>())
            .Where(x =>
                {
                    HydraCardTypeData card = x.Value.GetOne<HydraCardTypeData>();
                    // Only card archetypes whose type is not Invalid, DeckArt or Avatar, and which
                    // are not premium, remain. PremiumCardData is read without a Has check, so
                    // each such card is expected to carry it.
                    return card.CardType != hydra.enums.CardTypes.Invalid && card.CardType != hydra.enums.CardTypes.DeckArt && card.CardType != hydra.enums.CardTypes.Avatar && !x.Value.GetOne<PremiumCardData>().IsPremium;
                }
            );
        var names = cards.Select(arch => arch.Value.GetOne<NameData>()).Where(arch => regex.Match(arch.Name).Success);

        // Of all matches the shortest name wins, so 'bolt' picks 'Bolt' over 'Fire Bolt'. OrderBy
        // is stable, so ties keep the registry's enumeration order.
        var sortedNames = names.OrderBy(arch => arch.Name.Length);

        var filteredArchetypes = sortedNames.FirstOrDefault();

        archId = null;
        if (filteredArchetypes != null)
        {
            // The ID is read from the ArchetypeComponent reached through the matched NameData.
            archId = filteredArchetypes.GetOne<ArchetypeComponent>().ArchetypeID;
        }

        return archId != null;
    }

    private bool validateArchetype(ArchetypeID id)
    {
        ArchetypeComponent archComp;
        return archetypes.Initialized && archetypes.All.TryGetValue(id, out archComp) && ArchetypeUtil.IsCard(archComp);
    }

    /// <summary>
    /// solnerex.cheats can parse EntityIDs, but it requires a GameID to do so.
    /// Clients can override this to provide a valid game ID.
    /// </summary>
    public GameID GetGameID()
    {
        HydraMatchData hydraMatchData;
        // Returns null when no HydraMatchData can be found.
        return Finder.TryFind(out hydraMatchData) ? hydraMatchData.GameID : null;
    }
}
