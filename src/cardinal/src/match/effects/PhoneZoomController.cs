/*
 * Moves the zoom between in and out through a ToggleParameterBehaviour on the same object.
 * PhoneZoomAsAnimationEvent finds the controller in Start and forwards its ZoomIn and ZoomOut
 * calls to Toggle. Toggle sets the zoom parameter; with instant set, it first fires the animator's
 * Reset trigger.
 */
using solnerex.core;
using solnerex.core.animation;
using UnityEngine;

namespace cardinal.src.match.effects
{
	/// <summary>
	/// Call using an animation event within ZoomIn and ZoomOut clips.
	/// </summary>
    internal class PhoneZoomAsAnimationEvent : MonoBehaviour
    {
        private PhoneZoomController controller;

        private void Start()
        {
            // The controller is found in Start, so ZoomIn and ZoomOut need Start to have run
            // first.
            controller = PhoneZoomController.Find();
        }
        public void ZoomIn()
        {
            controller.Toggle(true);
        }
        public void ZoomOut()
        {
            controller.Toggle(false);
        }
    }

    [RequireComponent(typeof(ToggleParameterBehaviour), typeof(Animator))]
    internal class PhoneZoomController : MonoBehaviour
    {
        private ToggleParameterBehaviour toggleBehaviour;
        private Animator animator;

        private void Awake()
        {
            animator = this.GetComponent<Animator>();
            toggleBehaviour = this.GetComponent<ToggleParameterBehaviour>();
        }


        public void Toggle(bool zoomedIn)
        {
            Toggle(zoomedIn, false);
        }

        public void Toggle(bool zoomedIn, bool instant)
        {
			// The Reset trigger is set before the parameter, so both reach the animator in the
			// same call.
			if (instant)
            {
                animator.SetTrigger("Reset");
            }
            toggleBehaviour.SetParameter(zoomedIn);
        }

		public static PhoneZoomController Find()
		{
			return Finder.FindOrThrow<PhoneZoomController>();
		}
    }
}
