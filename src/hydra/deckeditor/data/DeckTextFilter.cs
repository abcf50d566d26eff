/*
 * Text search filter. The query is split into lower-case words, and a card passes only if its
 * TextSearchData finds every word on the card or on a referenced card. The filter's version adds
 * the token set's version.
 */
using solnerex.core.archetypes;
using System;
using System.Linq;

namespace hydra.deckeditor.data {
  public class DeckTextFilter : DeckEditFilter {
    readonly VersionedSet<string> tokens = new VersionedSet<string>();

    readonly Archetypes archetypes;
    readonly CardinalNewArchetypes newArchetypes;

    string _SearchQuery = string.Empty;

    public DeckTextFilter(
        Archetypes archetypes,
        CardinalNewArchetypes newArchetypes) {
      this.archetypes = archetypes;
      this.newArchetypes = newArchetypes;
    }

    public string SearchQuery {
      get {
        return this._SearchQuery;
      }

      set {
        // Tokens and the dirty flag change only when the query differs. "  Fire  fire bolt "
        // becomes {"fire","bolt"}: it is trimmed, lowercased and split on single spaces, empty
        // pieces are dropped, and the set merges duplicates.
        if (this._SearchQuery != value) {
          this._SearchQuery = value;
          if (string.IsNullOrEmpty(this.SearchQuery)) {
            this.tokens.Clear();
          } else {
            this.tokens.Set(this.SearchQuery
              .Trim()
              .ToLower()
              .Split(' ')
              .Where((string token) => token.Length > 0));

          }
          this.markDirty();
        }
      }
    }

    public override bool Matches(solnerex.core.data.composition.IDataComposition card) {
      bool matches = true;

      if (this.tokens.Count > 0 &&
          !card.GetOne<TextSearchData>().Matches(
            this.tokens, 
            this.newArchetypes, 
            this.archetypes.All)) {
        matches = false;
      }

      return matches;
    }

    public override void Reset() { 
      this.SearchQuery = string.Empty;
    }
    
    public override bool Active {
      get {
        // Active reads the raw query, so a whitespace-only query counts as active even though its
        // token set is empty and every card passes.
        return this.SearchQuery.Length > 0;
      }
    }

    public override ulong Version {
      get {
        return base.Version + this.tokens.Version;
      }
    }
  }
}
