/*
 * Mirrors a Toggle's isOn into the Animator bool named by StateName, listening for value changes
 * from Awake and pushing the current value on each enable, so the animator is correct after
 * reactivation.
 */
using UnityEngine;
using UnityEngine.UI;
using solnerex.core.util;

namespace solnerex.core.ui.ugui
{
    [RequireComponent(typeof(Animator), typeof(Toggle))]
    public class ToggleAnimator : MonoBehaviour
    {
        public string StateName = "isOn";

        void Awake()
        {
            Toggle toggle = this.GetComponent<Toggle>();
            toggle.onValueChanged.AddListener(this.UpdateToggle);
        }
		
		void OnEnable()
		{
			this.UpdateToggle(this.GetComponent<Toggle>().isOn);
		}

        public void UpdateToggle(bool isOn)
        {
            this.GetComponent<Animator>().SetBool(this.StateName, isOn);
        }
    }
}
