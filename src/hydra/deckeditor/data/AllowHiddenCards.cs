/*
 * Hides cards tagged hidden unless a boolean setting allows them. Its version adds the setting's
 * version so toggling the setting marks results stale. It never reports itself active, and Reset
 * does nothing.
 */
using solnerex.core.data.composition;
using solnerex.core.settings;

namespace hydra.deckeditor.data {
  public class AllowHiddenCards : DeckEditFilter {
    readonly ISetting<bool> config;

    public AllowHiddenCards(ISetting<bool> config) {
      this.config = config;
    }

    public override bool Matches(IDataComposition card) {
      return this.AllowHidden || !card.GetOne<ArchetypeTags>().IsHidden;
    }

    public bool AllowHidden {
      get { return this.config.Get(); }
    }

    public override ulong Version {
      get {
        return base.Version + this.config.Version;
      }
    }

    public override void Reset() {
    }

    public override bool Active {
      get {
        return false;
      }
    }
  }
}
