using solnerex.core.attributes;
using solnerex.core.data.composition;
using zen.enums;

namespace zen.src.match.data {
  /// <summary>
  /// The playmat's expansion rules and whether one was used this turn.
  /// </summary>
  public class ExpansionRulesData : DataComponent {
    private readonly ReadOnlyAttribute<Rules[]> ruleList;
    private readonly ReadOnlyAttribute<bool?> usedThisTurn;

    public ExpansionRulesData(ReadOnlyAttribute<Rules[]> ruleList, ReadOnlyAttribute<bool?> usedThisTurn) {
      this.ruleList = ruleList;
      this.usedThisTurn = usedThisTurn;
    }
  }
}
