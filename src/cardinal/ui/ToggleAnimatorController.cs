/*
 * Sets an Animator bool parameter, "Checked" by default, from UpdateToggle. If no Animator is
 * assigned, Start uses one on the same object. UpdateToggle does nothing while no Animator is
 * available.
 */
using UnityEngine;

namespace cardinal.ui
{
    public class ToggleAnimatorController : MonoBehaviour
    {
        public Animator toggleAnimator;

        public string animatorToggleParameter = "Checked";

        void Start()
        {
            if (toggleAnimator == null)
            {
                toggleAnimator = GetComponent<Animator>();
            }
        }

        public void UpdateToggle(bool isOn)
        {
            if (toggleAnimator != null)
            {
                toggleAnimator.SetBool(animatorToggleParameter, isOn);
            }
        }
    }
}
