using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using solnerex.core;
using solnerex.core.commands;

namespace cardinal.src.scenes.transitions {
	public abstract class HandleSceneTransition : MonoBehaviour, IHandleSceneTransition {

		//==============================================================================
		//	VARIABLES
		//==============================================================================
		protected SceneTransitionType previousSceneType { get { return SceneTransitionProvider.GetSceneTransitionType( Finder.FindOrThrow<SceneChangeModel>().previousScene ); } }
		protected bool fadeInComplete = false; //Is the fade in complete?
		protected bool fadeOutComplete = false; //Is the fade out complete?
		public bool FadeInComplete { get { return fadeInComplete; } }
		public bool FadeOutComplete { get { return fadeOutComplete; } }
		private SceneTransitionProvider provider = null; //Get the scene transition provider

		//==============================================================================
		//	INITIALISATION METHODS
		//==============================================================================
		//Called when this monobehaviour is created
		void Awake() {
			awake();
			// Looked up after awake() so subclass setup runs first; FindOrThrow throws if no
			// provider exists, so the transition never registers without one.
			provider = Finder.FindOrThrow<SceneTransitionProvider>();
			provider.RegisterSceneTransition( this ); //Register ourselves with the provider
		}

		void OnDisable() {
			// Null check covers a disable before Awake finished, such as when the provider lookup
			// threw, so unregistering needs no provider.
			if ( provider != null ) provider.UnregisterSceneTransition( this );
		}

		protected virtual void awake() { } //Called when the monobehaviour is woken up

		//==============================================================================
		//	ANIMATION COROUTINE METHODS
		//==============================================================================
		//Fade out the transition
		//  * targetSceneType - the transition type the scene is changing to
		public IEnumerator FadeOut( SceneTransitionType targetSceneType ) {
			// Reset before running so a caller polling FadeOutComplete never sees a true left over
			// from a previous transition.
			fadeOutComplete = false; //The fade out isn't complete
			yield return CommandUtil.Execute( fadeOut( targetSceneType ) );
			// Only set once the subclass animation has run to its end; an exception inside it
			// leaves this false.
			fadeOutComplete = true; //The fade out is complete
		}

		//Fade out the transition
		//  * targetSceneType - the transition type the scene is changing to
		protected virtual IEnumerator fadeOut( SceneTransitionType targetSceneType ) {
			// Default waits one frame so a subclass with no animation still completes after a
			// single step.
			yield return null;
		}

		//Fade in the transition
		public IEnumerator FadeIn() {
			fadeInComplete = false; //The fade in isn't complete
			yield return CommandUtil.Execute( fadeIn() );
			// Same rule as FadeOut: true only after fadeIn() has run to its end.
			fadeInComplete = true; //The fade in is complete
		}

		//Fade in the transition
		protected virtual IEnumerator fadeIn() {
			yield return null;
		}

		//What layer does this transition play on?
		public int Layer { get { return FadeInLayer; } }
		public virtual int FadeInLayer { get { return 1; } }
		public virtual int FadeOutLayer { get { return 1; } }
	}
}
