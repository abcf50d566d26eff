/*
 * Drives a landing sub-panel's Animator and CanvasGroup and tracks its show/hide cycle. Setting
 * Active flips the Animator's Active bool and the panel's interactability, and moves the state to
 * In or Out. Animation events then call animatorStateChange with "shown" or "hidden" to finish the
 * transition, after which Shown or Hidden reports true. An out-of-order event or an unknown
 * argument is logged as an error and leaves the state unchanged.
 */
using UnityEngine;

namespace cardinal.src.landing
{
	[RequireComponent(typeof(Animator))]
	[RequireComponent(typeof(CanvasGroup))]
	public class LandingSubAnimator : MonoBehaviour
	{
		private Animator animator;
		private CanvasGroup canvasGroup;
		
		/// <summary>
		/// Stays NONE until Active is first set, so both Shown and Hidden report false before then.
		/// </summary>
		private AnimState currentAnimState = AnimState.NONE;
		
		private enum AnimState
		{
			NONE,
			In,
			Shown,
			Out,
			Hidden
		}
		
		private void Awake()
		{
			canvasGroup = GetComponent<CanvasGroup>();
			animator = GetComponent<Animator>();
		}
		
		public bool Active
		{
			set
			{
				animator.SetBool("Active", value);
				canvasGroup.interactable = value;
				currentAnimState = value ? AnimState.In : AnimState.Out;
			}
		}
		
		public bool Shown
		{
			get { return currentAnimState == AnimState.Shown; }
		}
		
		public bool Hidden
		{
			get { return currentAnimState == AnimState.Hidden; }
		}
		
		public void SetBool(string name, bool val)
		{
			animator.SetBool(name, val);
		}
		
		public void SetTrigger(string name)
		{
			animator.SetTrigger(name);
		}
		
		/// <summary>
		/// Checks only animator layer 0.
		/// </summary>
		public bool InState(string state)
		{
			return animator.GetCurrentAnimatorStateInfo(0).IsName(state);
		}
		
		/// <summary>
		/// Private and with no caller in code; the error text names it as an AnimationEvent target.
		/// It expects the lowercase argument "shown" or "hidden".
		/// </summary>
		private void animatorStateChange(string state)
		{
			string errorMessage = string.Empty;
			switch (state)
			{
				case "hidden":
					if (currentAnimState == AnimState.Out)
					{
						currentAnimState = AnimState.Hidden;
					}
					else
					{
						errorMessage = "Received 'hidden' argument while not animating out";
					}
					break;
				case "shown":
					if (currentAnimState == AnimState.In)
					{
						currentAnimState = AnimState.Shown;
					}
					else
					{
						errorMessage = "Received 'shown' argument while not animating in";
					}
					break;
				default:
					errorMessage = string.Format("Unexepcted argument {0} for animatorStateChange AnimationEvent", state);
					break;
			}
				
			if (errorMessage.Length > 0)
			{
				Debug.LogError("Error in AnimationEvent animatorStateChange: " + errorMessage, this);
			}
		}
	}
}
