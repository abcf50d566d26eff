using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using cardinal.src.scenes.transitions;

namespace cardinal.src.landing
{
	/// <summary>
	/// Animates the portal on the landing page.
	/// Intended to work with <see cref="HandleSceneTransition" />
	/// so that the portal is synced with the other transition animations.
	/// </summary>
	[RequireComponent(typeof(Animator), typeof(CanvasGroup))]
	class LandingPortalAnimator: HandleSceneTransition
	{
		[SerializeField]
		[Range(1, 9)]
		int transitionLayer = 3;

		Animator animator;
		CanvasGroup canvasGroup;

		bool doneAnimating;
		AnimState animState;


		#region HandleSceneTransition's method's

		protected override void awake()
		{
			canvasGroup = GetComponent<CanvasGroup>();
			animator = GetComponent<Animator>();
		}

		protected override IEnumerator fadeOut(SceneTransitionType targetSceneType)
		{
			doneAnimating = false;
			animState = AnimState.Out;

			animator.SetBool("Active", false);
			canvasGroup.interactable = false;

			// This only ends when animatorStateChange receives "hidden" while animating out, so
			// the animator must fire that event.
			while(!doneAnimating)
				yield return null;
		}

		protected override IEnumerator fadeIn()
		{
			doneAnimating = false;
			animState = AnimState.In;
			
			animator.SetBool("Active", true);
			// Input is turned back on when fading in.
			canvasGroup.interactable = true;
			
			while(!doneAnimating)
				yield return null;
		}

		#endregion


		/// <summary>
		/// Called by AnimationEvents in the Portal Animator.
		/// </summary>
		/// <param name='state'>
		/// State. May be "hidden" or "shown".
		/// </param>
		void animatorStateChange(string state)
		{
			string errorString = string.Empty;

			switch(state)
			{
				case "hidden":
					if(animState == AnimState.Out)
						doneAnimating = true;
					else
						errorString = "Received 'hidden' argument while not animating out";
					break;
				case "shown":
					if(animState == AnimState.In)
						doneAnimating = true;
					else
						errorString = "Received 'shown' argument while not animating in";
					break;
				default:
					errorString = string.Format("Unexepcted argument {0} for animatorStateChange AnimationEvent", state);
					break;
			}

			if(!string.IsNullOrEmpty(errorString))
				Debug.LogError(errorString);
		}

		#region SceneTransition Overrides

		public override int FadeInLayer
		{
			get
			{
				return transitionLayer;
			}
		}

		public override int FadeOutLayer
		{
			get
			{
				return transitionLayer;
			}
		}

		#endregion


		enum AnimState
		{
			NONE,
			In,
			Out
		}
	}
}
