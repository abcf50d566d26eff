/*
 * Each frame copies the input manager's AnyPressEnded flag into an Animator bool, so animator
 * transitions can react to any press ending.
 */
using solnerex.core.input;
using solnerex.core.input.click;
using solnerex.core.input.multitouch;
using UnityEngine;

namespace solnerex.core.animation
{
    [RequireComponent(typeof (Animator))]
    public class ToggleParameterOnAnyTap : MonoBehaviour
    {
        private Animator anim;
        private InputManager input;
        public string ParameterName = "AnyTap";

        private void Start()
        {
            anim = GetComponent<Animator>();
            // The manager is looked up once here and reused by every Update.
            this.input = InputManager.Find();
        }

        // Update is called once per frame
        private void Update()
        {
            anim.SetBool(ParameterName, input.AnyPressEnded);
        }
    }
}
