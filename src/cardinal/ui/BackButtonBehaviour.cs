/*
 * Turns the Android escape key and the "Back" input button into a BackPressed event on the
 * EventNotifierManager. It blocks that event between a screen's fade-out and the next fade-in. The
 * transition interfaces are implemented explicitly: both fades report completion at once on layer
 * 0.
 */
namespace cardinal.ui {
	using UnityEngine;

	using System.Collections;

	using solnerex.core;

	using cardinal.src.common;

	public class BackButtonBehaviour
		: MonoBehaviour
		, cardinal.src.scenes.IHandleSceneTransition
		, cardinal.src.scenes.IHandleScreenIntroTransition
		, cardinal.src.scenes.IHandleScreenOutroTransition
	{
		#region constants
			/// <summary>
			/// Event name shared with listeners such as BackPressedClosesDropdown.
			/// </summary>
			public const string BackPressed = "BackPressed";
		#endregion

		#region private properties
			private cardinal.src.common.EventNotifierManager eventNotifierManager;
		#endregion

		#region unity messages
		private void Start() {
			this.eventNotifierManager = Finder.FindOrThrow<EventNotifierManager>();
		}

		private void Update() {
			// Escape is honoured only on Android, where Unity maps the system back key to it.
			if (Input.GetKeyUp(KeyCode.Escape) && Application.platform == RuntimePlatform.Android)
				this.eventNotifierManager.RaiseEvent(BackPressed);
			if (Input.GetButtonDown("Back"))
				this.eventNotifierManager.RaiseEvent(BackPressed);
		}
		#endregion

		#region IHandleScreenIntroTransition
			/// <summary>
			/// Reports completion immediately, so this component adds no wait to a transition.
			/// </summary>
			bool cardinal.src.scenes.IHandleScreenIntroTransition.FadeInComplete {
				get {
					return true;
				}
			}

			IEnumerator cardinal.src.scenes.IHandleScreenOutroTransition.FadeOut(SceneTransitionType targetSceneType) {
				// Keyed by this object's instance id, and paired with the UnBlock in FadeIn.
				this.eventNotifierManager.Block(BackPressed, this.GetInstanceID());
				yield break;
			}
		#endregion

		#region IHandleScreenOutroTransition
			bool cardinal.src.scenes.IHandleScreenOutroTransition.FadeOutComplete {
				get {
					return true;
				}
			}

			IEnumerator cardinal.src.scenes.IHandleScreenIntroTransition.FadeIn() {
				this.eventNotifierManager.UnBlock(BackPressed, this.GetInstanceID());
				yield break;
			}
		#endregion

		#region IHandleSceneTransition
			int cardinal.src.scenes.IHandleScreenIntroTransition.FadeInLayer {
				get {
					return 0;
				}
			}

			int cardinal.src.scenes.IHandleScreenOutroTransition.FadeOutLayer {
				get {
					return 0;
				}
			}
		#endregion
	}

}
