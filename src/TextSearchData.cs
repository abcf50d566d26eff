/*
 * Builds a cached list of searchable text for one card and matches search terms against it and the
 * cards it references. Tokens come from name, game text, type, rarity, extra text, cost, strength,
 * health, edict charges and keywords. They are rebuilt whenever the localizer version changes.
 * Matches requires every term to be found on the card or on one of its referenced cards.
 */
using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using solnerex.core.data;
using solnerex.core.data.composition;
using solnerex.core.archetypes;
using solnerex.core.attributes;
using solnerex.core.localization;

public class TextSearchData : DataComponent, cardinal.data.IHasCachedData {
  readonly ILocalizer lookup;
  readonly cardinal.src.cardsScreen.TextSearchProvider searchProvider;
  readonly List<string> tokens;
  readonly IAttribute<LocalizableText> additionalSearchTokens;
  readonly IAttribute<ArchetypeID[]> referencedArchetypes;

  ArchetypeID archetypeID;
  /// <summary>
  /// The localizer version the tokens were built for; Clear sets it to 0 so a later call rebuilds
  /// for any nonzero version.
  /// </summary>
  ulong cachedLookup;

  public TextSearchData(
      ILocalizer lookup,
      cardinal.src.cardsScreen.TextSearchProvider searchProvider,
      IAttribute<LocalizableText> additionalSearchTokens,
      IAttribute<ArchetypeID[]> referencedArchetypes) {
    this.lookup = lookup;
    this.searchProvider = searchProvider;
    this.additionalSearchTokens = additionalSearchTokens;
    this.referencedArchetypes = referencedArchetypes;
    this.tokens = new List<string>();
  }

  void cardinal.data.IHasCachedData.Clear() {
    cachedLookup = 0;
    tokens.Clear();
  }

  void updateTokens() {
    if (cachedLookup != lookup.Version) {
      cachedLookup = lookup.Version;
      tokens.Clear();

      // Cached here for the "new" search check in matchToken.
      archetypeID = Composition.GetOne<ArchetypeComponent>().ArchetypeID;
      tokens.Add(Composition.GetOne<NameData>().Name);
      tokens.Add(Composition.GetOne<CardGameText>().GameText);
      tokens.AddRange(Composition.GetOne<HydraCardTypeData>().SearchableTokens);

      HydraRarityData rarityData = Composition.GetOne<HydraRarityData>();
      // Optional values are added only when present: rarity and extra text when set, cost,
      // strength and health when non-null, charges when positive, keywords when any exist.
      if (rarityData.Rarity != null) {
        tokens.Add(rarityData.ToString());
      }

      if (additionalSearchTokens.Value != null &&
            !string.IsNullOrEmpty(additionalSearchTokens.Value.ID)) {
        tokens.Add(additionalSearchTokens.Value.DisplayText);
      }

      var cost = Composition.GetOne<HydraCost>();
      if (cost.Value != null) {
        tokens.Add(cost.Value.Value.ToString());
      }

      var strength = Composition.GetOne<HydraStrength>();
      if (strength.Value != null) {
        tokens.Add(strength.Value.Value.ToString());
      }

      var health = Composition.GetOne<HydraHealth>();
      if (health.Value != null) {
        tokens.Add(health.Value.Value.ToString());
      }

      var edicts = Composition.GetOne<HydraEdictCharges>();
      if (edicts.Charges > 0) {
        tokens.Add(edicts.Charges.ToString());
      }

      var keywords = Composition.GetOne<HydraKeywordData>();
      if (keywords.SearchTokens.Count > 0) {
        tokens.AddRange(keywords.SearchTokens);
      }
    }

    // Strips tag markup, e.g. "<b>Fire</b>" becomes "Fire"; this runs on every call, and already
    // stripped tokens stay unchanged.
    for (int i = 0; i < tokens.Count; i++) {
      tokens[i] = Regex.Replace(tokens[i], @"<.*?>", string.Empty);
    }
  }

  bool matchToken(
      string searchToken,
      CardinalNewArchetypes newArchetypes,
      IDictionary<ArchetypeID, ArchetypeComponent> archetypes) {
    updateTokens();

    bool matches = false;

    foreach (var token in tokens) {
      // The new and premium terms test card flags regardless of the token text, and other
      // restricted terms need a whole-word match. Plain terms match any case-insensitive
      // substring, e.g. "ire" matches "Fire". The loop stops at the first match.
      if (searchProvider.IsRestrictedSearchTerm(searchToken)) {
        if (searchProvider.IsNewSearch(searchToken)) {
          matches = newArchetypes.IsArchetypeNew(this.archetypeID);
        } else if (searchProvider.IsPremiumSearch(searchToken)) {
          matches = Composition.GetOne<PremiumCardData>().IsPremium;
        } else {
          matches = cardinal.src.cardsScreen.SearchUtil.CheckWordMatch(token, searchToken);
        }
      } else {
        int index = token.IndexOf(searchToken, StringComparison.OrdinalIgnoreCase);
        matches = index >= 0;
      }

      if (matches) {
        break;
      }
    }

    return matches;
  }

  public bool Matches(
      IEnumerable<string> search,
      CardinalNewArchetypes newArchetypes,
      IDictionary<ArchetypeID, ArchetypeComponent> archetypes) {
    // Rebuilt on each call; referenced archetypes missing from the dictionary or lacking
    // TextSearchData are skipped.
    List<TextSearchData> referenced = new List<TextSearchData>();
    if (referencedArchetypes.Value != null) {
      foreach (var archetype in referencedArchetypes.Value) {
        ArchetypeComponent archetypeComponent;
        TextSearchData textSearchData;
        if (archetypes.TryGetValue(archetype, out archetypeComponent) &&
            archetypeComponent.TryGetOne(out textSearchData)) {
          referenced.Add(textSearchData);
        }
      }
    }

    bool matchesSearch = true;

    // Terms are combined with AND, while the card and its references are combined with OR. With
    // terms "a" and "b", a card holding only "a" whose referenced card holds "b" matches. An empty
    // search matches. References are checked with matchToken, so their own references are not
    // followed.
    foreach (var token in search) {
      if (!this.matchToken(token, newArchetypes, archetypes)) {
        // Card does not match token, check referenced cards
        bool matchesReferenced = false;
        foreach (var reference in referenced) {
          if (reference.matchToken(token, newArchetypes, archetypes)) {
            matchesReferenced = true;
            break;
          }
        }

        if (!matchesReferenced) {
          matchesSearch = false;
          break;
        }
      }
    }

    return matchesSearch;
  }
}
