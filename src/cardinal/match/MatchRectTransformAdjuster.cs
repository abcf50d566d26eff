/*
 * Applies the serialized platform-dependent RectTransform adjustment to its own object once, on
 * Start, but only when a HydraMatchData can be found; otherwise the layout stays untouched.
 */
using UnityEngine;
using solnerex.core;
using solnerex.core.platform;

namespace cardinal.match
{
    [RequireComponent(typeof(RectTransform))]
    public class MatchRectTransformAdjuster : MonoBehaviour
    {
        [SerializeField]
        private PlatformDependentRectTransformAdjustment adjustment;
        
        private void Start()
        {
            var hydraMatch = Finder.TryFind<HydraMatchData>();
            if(hydraMatch == null)
                return;
            
            adjustment.ApplyAdjustment(gameObject);
        }
    }
}
