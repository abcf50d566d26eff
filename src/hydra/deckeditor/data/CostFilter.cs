/*
 * Filters cards by cost buckets 0 to 7, where a missing cost counts as 0 and 7 also covers higher
 * costs, so cost 9 matches when 7 is selected. With nothing selected, all cards pass.
 */
using solnerex.core.data.composition;

namespace hydra.deckeditor.data {
  public class CostFilter : EnumFilter<int> {
    public override bool Matches(IDataComposition card) {
      bool match = true;

      if (this.Count > 0) {
        var cost = card.GetOne<HydraCost>().Value ?? 0;

        if (cost >= 7) {
          match = this.IsSelected(7);
        } else {
          match = this.IsSelected(cost);
        }
      }
      
      return match;
    }

    public override DataComponent Clone() {
      return base.Clone();
    }
  }
}
