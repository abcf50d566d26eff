/*
 * Whenever this object is disabled, its Toggle is switched to the configured statusToSet value.
 */
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.ui {
    [RequireComponent(typeof(Toggle))]
    public class SetToggleStatusOnDisable : MonoBehaviour {
        [SerializeField] private bool statusToSet;

        void OnDisable() {
            GetComponent<Toggle>().isOn = statusToSet;
        }
    }
}
