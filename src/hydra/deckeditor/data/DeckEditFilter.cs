/*
 * The contract for deck editor card filters: a per-card test, a reset to default, and whether the
 * filter currently restricts.
 */
using solnerex.core.data.composition;

namespace hydra.deckeditor.data {
  public abstract class DeckEditFilter : VersionedDataComponent {
    public abstract bool Matches(IDataComposition card);
    public abstract void Reset();
    public abstract bool Active { get; }
  }
}
