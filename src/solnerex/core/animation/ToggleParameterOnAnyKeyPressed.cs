/*
 * Each frame sets an Animator bool to whether any key went down that frame, so the parameter stays
 * true for just that frame.
 */
using UnityEngine;

namespace solnerex.core.animation
{
    [RequireComponent(typeof(Animator))]
    class ToggleParameterOnAnyKeyPressed : MonoBehaviour
    {
        private Animator anim;
        public string ParameterName = "AnyKeyPressed";

        void Start()
        {
            anim = GetComponent<Animator>();
        }

        // Update is called once per frame
        void Update()
        {
            anim.SetBool(ParameterName, Input.anyKeyDown);
        }
    }
}
