using UnityEngine;

namespace cardinal.match.selection {
    /// <summary>
    /// A hint shown on a card or area in a match; made from a prefab under the hinted object.
    /// </summary>
    public class CardHintIndicator : MonoBehaviour {
        public MatchHintData Model { get; set; }

        public CardHintIndicator Instantiate(Transform parent) {
            return GameObjectUtil.Instantiate(this, parent);
        }
    }
}
