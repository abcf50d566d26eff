using UnityEngine;

namespace cardinal.match.flags {
  /// <summary>
  /// Flag set of card indicators; initValues(5) must match the number of flags below.
  /// </summary>
  public class MatchIndicators : Flags<MatchIndicators> {
    public static readonly Flag[] Values = initValues(5);

    /// <summary>
    /// Each flag is bound to a fixed slot, so adding one means raising the count and using the next
    /// index.
    /// </summary>
    public static readonly MatchIndicators.Flag Selected = Values[0];  // card is selected
    public static readonly MatchIndicators.Flag Reaction = Values[1];  // card is under reaction
    public static readonly MatchIndicators.Flag TutorialHighlight = Values[2]; // card highlight during tutorial play
    public static readonly MatchIndicators.Flag PresentedUnitHighlight = Values[3];  // the unit player has just drawn
    public static readonly MatchIndicators.Flag SelectionPlayable = Values[4];  // card is selectable and playable
  }
}
