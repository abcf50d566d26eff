/*
 * Helpers for decks: text dumps of a deck's general pile, filters for deck selection lists, the
 * avatar lookup, and a count of copies each deck holds beyond an owned amount. Both ToString
 * overloads share pileOutput, a SerializableDeck being turned into piles through Pile.GetPiles
 * first.
 */
using System.Collections.Generic;
using System.Text;
using solnerex.core;
using solnerex.core.archetypes;
using solnerex.core.data;
using solnerex.core.deck;
using solnerex.core.ids;
using hydra.enums;
using UnityEngine;

public static class DeckUtil {
    public static string ToString(DeckComponent deck, Archetypes archetypes) {
        StringBuilder s = new StringBuilder();
        s.Append(deck.Name).Append(" {");
        pileOutput(s, deck.Piles, archetypes);
        s.Append("}");
        return s.ToString();
    }

    public static string ToString(SerializableDeck deck, Archetypes archetypes) {
        StringBuilder s = new StringBuilder();
        s.Append(deck.Name).Append(" {");
        pileOutput(s, Pile.GetPiles(deck), archetypes);
        s.Append("}");
        return s.ToString();
    }

    /// <summary>
    /// Writes one tab-indented line per general-pile entry with name and count, such as a name
    /// followed by " x2"; other piles are not written, and an empty general pile adds nothing
    /// between the braces.
    /// </summary>
    private static void pileOutput(StringBuilder s, IDictionary<string, Pile> piles, Archetypes archetypes) {
        Pile generalPile;
        if (piles.TryGetValue("GeneralPile", out generalPile) && generalPile.Count > 0) {
            foreach (var archetypeCount in generalPile) {
                ArchetypeComponent archetype = archetypes.All[archetypeCount.Key];
                s.AppendLine().Append('\t');
                string name = archetype.GetOne<NameData>().Name;
                s.Append(name).Append(" x" + archetypeCount.Value);
                // Names containing "Studium" but not "Scholar" get an extra marker followed by the
                // archetype ID.
                if (name != null && name.Contains("Studium") && !name.Contains("Scholar")) {
                    s.Append(" ::: Can Level :: ").Append(archetype.ArchetypeID);
                }
            }
            s.AppendLine();
        }
    }

    public static bool ShowInDeckSelectFilter(DeckComponent deck) {
        return deck != null;
    }

    public static bool SelectableDecksFilter(DeckComponent deck) {
        // Selectable only when the deck's validation data says it is valid for the Standard
        // format.
        return deck != null && deck.GetOne<DeckValidationData>().IsValidFor(hydra.enums.DeckFormat.Standard);
    }

    public static ArchetypeComponent GetAvatar(this DeckComponent deck, Archetypes archetypes) {
        ArchetypeComponent avatar = null;
        Pile pile;
        // Only the first avatar entry is used; an ID absent from the registry leaves avatar null.
        if (deck.Piles.TryGetValue("AvatarPile", out pile) && pile.Count > 0) {
            if (pile.Count > 1)
                Debug.LogWarning("Multiple avatars defined! Ignoring additional avatars.");

            foreach (KeyValuePair<ArchetypeID, int> idCount in pile) {
                archetypes.All.TryGetValue(idCount.Key, out avatar);
                break;
            }
        }

        return avatar;
    }

    /// <summary>
    /// For each deck whose general pile holds more copies of id than owned, records the excess in
    /// subtractions: a deck with 3 copies and owned 1 gets 2. Decks at or below owned are skipped.
    /// Dictionary.Add throws if subtractions already contains a deck.
    /// </summary>
    public static void GetDeckModifications(ArchetypeID id, uint owned, Decks decks, Dictionary<DeckComponent, uint> subtractions) {
        if (id == null)
            throw new System.ArgumentNullException("id");
        if (decks == null)
            throw new System.ArgumentNullException("decks");
        if (subtractions == null)
            throw new System.ArgumentNullException("subtractions");
        
        foreach (KeyValuePair<DeckID, DeckComponent> pair in decks.All) {
            DeckComponent deck = pair.Value;

            Pile pile;
            int deckCount;
            if (deck.Piles.TryGetValue("GeneralPile", out pile) 
                    && pile.TryGetValue(id, out deckCount) 
                    && deckCount > owned) {
                subtractions.Add(deck, System.Convert.ToUInt32(deckCount - owned));
            }
        }
    }
}
