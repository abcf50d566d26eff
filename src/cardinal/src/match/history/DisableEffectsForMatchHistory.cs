/*
 * Marker component with no data; PlayerRingAnimator checks for it to skip the drop animation.
 */
using solnerex.core.data.composition;

namespace cardinal.src.match.history {
  public class DisableEffectsForMatchHistory : DataComponent {
  }
}
