/*
 * When activated, only cards with at least one upgrade in their progression data pass; otherwise
 * all cards pass.
 */
using solnerex.core.data.composition;

namespace hydra.deckeditor.data {
  
  public class LevelUpFilter: BoolFilter {
    public override bool Matches(IDataComposition card) {
      bool found = true;

      if (this.Activated) {
        CardProgressionData progressionData = card.GetOne<CardProgressionData>();
        found = progressionData.Upgrades.Count > 0;
      }

      return found;
    }
  }
}
