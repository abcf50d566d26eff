/*
 * Exposes two inspector-set durations read-only, with defaults of 2.0 and 0.95.
 */
using UnityEngine;

namespace cardinal.src.match.effects {
  public class HideCardDurationData : MonoBehaviour {
    [SerializeField]
    private float minimumDuration = 2.0f;
    public float MinimumDuration { get { return minimumDuration; } }
    [SerializeField]
    private float hideDuration = 0.95f;
    public float HideDuration { get { return hideDuration; } }
  }
}
