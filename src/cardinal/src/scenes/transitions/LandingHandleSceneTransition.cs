/*
 * Drives the landing screen's scene entry and exit, and switches between its scroll view and play
 * screen. fadeIn chooses the running sub-animator from the model's open mode, may play a skippable
 * intro, then fades the UI in. fadeOut fades the UI out and waits for that sub-animator to hide.
 * Both fades wait for Start, which sets up the model and the button listeners. runningAnimator is
 * set by fadeIn and swapped by transitionRoutine, so fadeOut and the buttons need fadeIn to have
 * run first.
 */
using System.Collections;
using cardinal.src.campaign;
using cardinal.src.deck.selection;
using cardinal.src.landing;
using cardinal.src.scenes.transitions.scenetransitions;
using cardinal.src.store;
using cardinal.src.util;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.settings;
using solnerex.core.input;


namespace cardinal.src.scenes.transitions
{
	public class LandingHandleSceneTransition : HandleSceneTransition
	{
		private LandingNavigationAuthority navAuthority;
		
		[SerializeField]
		private Animator uiAnimator;
		[SerializeField]
		private LandingSubAnimator scrollAnimator;
		[SerializeField]
		private LandingSubAnimator playScreenAnimator;
		[SerializeField]
		private Button playButton;
		[SerializeField]
		private Button backFromPlayButton;
		[SerializeField]
		private LandingFunnelToProfileTutorial profileTutorialLauncher;
		
		LandingSubAnimator runningAnimator;
		private LandingModel landingModel;
		private bool started = false;

		/// <summary>
		/// Animator state names that are polled to tell when the UI fades and the intro have
		/// finished.
		/// </summary>
		private string uiFadeOutDone = "FadeOutIdle";
		private string uiFadeInDone = "FadeInIdle";
		private string playingIntro = "PlayIntro";

		protected override void awake()
		{
			base.awake();
			navAuthority = GameObjectUtil.GetComponentForced<LandingNavigationAuthority>(gameObject);
		}
		
		void Start()
		{
			landingModel = Finder.FindOrThrow<LandingModel>();
			playButton.onClick.AddListener(this.TransitionToGameModes);
			backFromPlayButton.onClick.AddListener(this.backFromPlayClicked);

			// When arriving from a fade-to-black scene, the camera is set to black at once, so the
			// later fade from black in fadeIn starts from a black screen.
			if (previousSceneType == SceneTransitionType.FadeToBlack)
			{
				HydraCameraFade.JumpToBlack();
			}
			
			// Both fade coroutines wait in a loop until this is set, which guarantees that
			// landingModel and the listeners exist.
			started = true;

		}

		protected override IEnumerator fadeOut(SceneTransitionType targetSceneType)
		{
			if (targetSceneType==SceneTransitionType.FadeToBlack)
			{
				// Leave without destroying anything, so a re-entering scene
				// can restart without already having a wait time
				yield break;
			}
			
			// Prevent premature destruction
			while (!started)
			{
				yield return null;
			}
			
			profileTutorialLauncher.FadeOut();
			
			playButton.onClick.RemoveListener(this.TransitionToGameModes);
			
			// The loop below ends only when the UI animator reaches its fade-out idle state and
			// the running sub-animator reports Hidden.
			runningAnimator.Active = false;
			scrollAnimator.SetBool("FastClose", true);
			uiAnimator.SetTrigger("FadeOut");
			
			while (!uiAnimator.GetCurrentAnimatorStateInfo(0).IsName(uiFadeOutDone) ||
				!runningAnimator.Hidden)
			{
				yield return null;
			}
		}

		protected override IEnumerator fadeIn()
		{
			// Prevent premature destruction
			while (!started)
			{
				yield return null;
			}

			bool showIntro = false;
			// DeckSelect and GameModes both open on the play screen, and DeckSelect also launches
			// deck selection with the auto-selected deck. Any other mode clears the model and
			// opens the scroll view.
			switch (landingModel.OpenMode)
			{
				case LandingModel.OpenModes.DeckSelect:
					runningAnimator = playScreenAnimator;
					// AUTO LAUNCH INTO ADVENTURE
					Command cmd = new ShowBattleDeckSelect(landingModel.GetAutoSelectedDeck(), false).InterruptOnDisconnect();
					CommandUtil.Execute(cmd);
					break;
				case LandingModel.OpenModes.GameModes:
					runningAnimator = playScreenAnimator;
					break;
				default:
					landingModel.Clear();
					runningAnimator = scrollAnimator;
					var scm = Finder.FindOrThrow<SceneChangeModel>();
					// The intro plays only when the previous scene was the Foyer.
					showIntro = scm.previousScene == SceneName.Foyer;
					runningAnimator.SetBool("LoginLaunch", showIntro);
					break;
			}
			
			runningAnimator.Active = true;

			if (showIntro)
			{
				// Start
				while (!runningAnimator.InState(playingIntro))
				{
					yield return null;
				}

				runningAnimator.SetBool("LoginLaunch", false);
				HydraCameraFade.JumpFromBlack();
				var input = InputManager.Find();
				
				while (runningAnimator.InState(playingIntro))
				{
					if (input.AnyPressEnded)
					{
						// SKIP
						runningAnimator.SetTrigger("SkipIntro");
					}
					yield return null;
				}
			}
			else
			{
				if (previousSceneType == SceneTransitionType.FadeToBlack)
				{
					yield return CommandUtil.Execute(HydraCameraFade.GetFadeFromBlack());
				}
			}

			// Both paths wait for the sub-animator to be fully shown before the UI fades in.
			while (!runningAnimator.Shown)
			{
				yield return null;
			}
			
			uiAnimator.SetTrigger("FadeIn");
			
			while (!uiAnimator.GetCurrentAnimatorStateInfo(0).IsName(uiFadeInDone))
			{
				yield return null;
			}
		}

		public void TransitionToGameModes()
		{
			if (!navAuthority.Leaving)
			{
				landingModel.OpenToGameModes();
				scrollAnimator.SetBool("FastClose", false);
				StartCoroutine(transitionRoutine(playScreenAnimator));
			}
		}

		private void backFromPlayClicked()
		{
			landingModel.Clear();
			StartCoroutine(transitionRoutine(scrollAnimator));
		}

		/// <summary>
		/// The current sub-animator must report Hidden before the new one is activated, and the
		/// routine then waits until the new one is Shown.
		/// </summary>
		private IEnumerator transitionRoutine(LandingSubAnimator newAnimator)
		{
			runningAnimator.Active = false;

			while (!runningAnimator.Hidden)
			{
				yield return null;
			}

			runningAnimator = newAnimator;
			runningAnimator.Active = true;

			while (!runningAnimator.Shown)
			{
				yield return null;
			}
		}
	}
}
