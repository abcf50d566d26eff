/*
 * Fills its Text label once, in Awake, by passing locKey and a fixed version string through L.LT.
 * The label is never updated afterward.
 */
using solnerex.core;
using solnerex.core.session;

using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.settings {
    /// <summary>
    /// <see cref="Text"/> label displaying the client version.
    /// </summary>
    [RequireComponent(typeof(Text))]
    public class ClientVersionText : MonoBehaviour {

        [SerializeField]
        private string locKey = "hydra.global.label.clientVersion";

        private Text label;

        private void Awake() {
            label = GetComponent<Text>();
            label.text = L.LT(locKey, "1.66.1.3311");
        }
    }
}
