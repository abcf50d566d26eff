/*
 * Answers yes/no questions about archetypes from their attached data (card type, tags,
 * progression) and resolves an archetype's progenitor, the eldest ancestor reached by following
 * Parent tags through the Archetypes registry. The registry is located lazily on the first
 * progenitor lookup and kept in a static field. Each archetype passed through on the way up is
 * memoized by ID with its progenitor in a static dictionary, so later lookups on an already walked
 * chain return without recursion.
 */
using solnerex.core;
using solnerex.core.archetypes;
using System.Collections.Generic;
using UnityEngine;
using solnerex.core.deck;
using hydra.enums;
using solnerex.core.ids;

public static class ArchetypeUtil {
    private static Archetypes archetypes;
    private static Dictionary<ArchetypeID, ArchetypeComponent> progenitorLookup = new Dictionary<ArchetypeID, ArchetypeComponent>();

    /// <summary>
    /// An archetype counts as a card only when it carries HydraCardTypeData with a set card type
    /// that is neither Avatar nor DeckArt.
    /// </summary>
    public static bool IsCard(ArchetypeComponent archetype) {
        HydraCardTypeData data;
        return
            archetype != null &&
            archetype.TryGetOne(out data) &&
            data.CardType != null &&
            data.CardType != global::hydra.enums.CardTypes.Avatar &&
            data.CardType != global::hydra.enums.CardTypes.DeckArt;
    }

    public static bool IsHiddenInDeckBuilder(ArchetypeComponent archetype) {
        ArchetypeTags tags;
        return
            archetype != null &&
            archetype.TryGetOne(out tags) &&
            tags.IsHidden;
    }

    /// <summary>
    /// Upgradable archetypes are excluded even when the tag allows soul trapping; IsSoulSummonable
    /// applies the same rule.
    /// </summary>
    public static bool IsSoulTrappable(ArchetypeComponent archetype) {
        return archetype != null && archetype.GetOne<ArchetypeTags>().CanSoulTrap && !ArchetypeUtil.IsUpgradable(archetype);
    }

    public static bool IsUpgradable(ArchetypeComponent archetype)
    {
        CardProgressionData data;
        return archetype != null && archetype.TryGetOne(out data) && data.CanLevel;
    }

    public static bool IsSoulSummonable(ArchetypeComponent archetype) {
        return archetype != null && archetype.GetOne<ArchetypeTags>().CanSoulSummon && !ArchetypeUtil.IsUpgradable(archetype);
    }

    public static bool IsArchetypeProgenitor(ArchetypeID archetypeID) {
        var progenitor = FindArchetypeProgenitor(archetypeID);
        // True when the archetype is the root of its own lineage; an ID missing from the registry
        // yields null and so false.
        return progenitor != null && progenitor.ArchetypeID == archetypeID;
    }

    public static ArchetypeComponent FindArchetypeProgenitor(ArchetypeComponent archetype) {
        return FindArchetypeProgenitor(archetype.ArchetypeID);
    }

    public static ArchetypeComponent FindArchetypeProgenitor(ArchetypeID archetypeID) {
        if (archetypes == null)
            archetypes = Finder.FindOrThrow<Archetypes>();

        ArchetypeComponent archetype;
        if (archetypes.All.TryGetValue(archetypeID, out archetype))
            return findArchetypeProgenitor(archetype);
        else
            return null;
    }

    /**
     * Traverse up the archetype chain until we find the eldest living ancestor.
     * Memoize found archetype progenitors for faster future lookups;
     */
    private static ArchetypeComponent findArchetypeProgenitor(ArchetypeComponent archetype) {
        ArchetypeComponent progenitor;
        // Relies on archetypes having been set by the public overload. A missing Parent, or a
        // parent ID not in the registry, ends the walk with the current archetype as progenitor.
        // Example: for a chain C → B → A where A has no parent, looking up C recurses to A, then
        // on unwinding caches A, B and C, each mapped to A.
        if (!progenitorLookup.TryGetValue(archetype.ArchetypeID, out progenitor)) {
            var tag = archetype.GetOne<ArchetypeTags>();

            ArchetypeComponent parent;
            if (tag.Parent == null || !archetypes.All.TryGetValue(tag.Parent, out parent))
                progenitor = archetype;
            else // recurse higher up the lineage tree
                progenitor = findArchetypeProgenitor(parent);

            progenitorLookup.Add(archetype.ArchetypeID, progenitor);
        }
        return progenitor;
    }
}
