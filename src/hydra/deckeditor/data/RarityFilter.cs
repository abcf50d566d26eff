/*
 * With rarities selected, a card passes only if its rarity is set and selected, so cards without a
 * rarity are excluded; with none selected, all pass.
 */
using hydra.enums;
using solnerex.core.data.composition;

namespace hydra.deckeditor.data {
  public class RarityFilter : EnumFilter<Rarities> {
    public override bool Matches(IDataComposition card) {
      HydraRarityData rarityData = card.GetOne<HydraRarityData>();
      bool matches = true;

      if (this.Count > 0) {
        matches = rarityData.Value != null && 
                  this.IsSelected(rarityData.Value.Value);
      }

      return matches;
    }
  }
}
