/*
 * Flips an Animator bool when a key combination completes. It fires in the frame a listed key is
 * released while every listed key is either still held or also released that frame.
 */
using UnityEngine;
using System.Collections.Generic;

namespace solnerex.core.animation
{
    [RequireComponent(typeof(Animator))]
    class ToggleParameterOnKeyPress : MonoBehaviour
    {
        public List<KeyCode> KeyCombination;
        public string ParameterName = "ComboPressed";

        void Update()
        {
            bool keyComboDown = false;
            // An empty KeyCombination never toggles, since no listed key can be released.
            foreach (KeyCode keyCode in KeyCombination)
            {
                if (Input.GetKeyUp(keyCode))
                {
                    keyComboDown = true;
                    break;
                }
            }

            if (keyComboDown)
            {
                // With Ctrl and K listed, releasing K while Ctrl is held toggles the bool, but
                // releasing K after Ctrl is already up does not.
                foreach (KeyCode keyCode in KeyCombination)
                {
                    //Check if key is currently down or was pressed during this frame...
                    if (!Input.GetKey(keyCode) && !Input.GetKeyUp(keyCode))
                    {
                        //If key is not down, stop evaluating and return
                        keyComboDown = false;
                        break;
                    }
                }

                if (keyComboDown)
                {
                    Animator anim = GetComponent<Animator>();
                    anim.SetBool(ParameterName, !anim.GetBool(ParameterName));
                }
            }
        }
    }
}
