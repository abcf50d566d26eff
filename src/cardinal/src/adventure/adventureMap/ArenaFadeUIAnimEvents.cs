/*
 * Animation-event target that starts the transition's UI fade-in or fade-out coroutines. They run
 * on this component, so they stop if its GameObject is deactivated or destroyed.
 */
using UnityEngine;
using solnerex.core;
using cardinal.src.scenes.transitions;

namespace cardinal.src.adventure.adventureMap 
{
	public class ArenaFadeUIAnimEvents : MonoBehaviour
	{
		private AdventureNodesHandleTransition adventureNodesTransition;

		private void Start() 
		{
			Finder.TryFind(out adventureNodesTransition);
		}

		public void FadeInArenaUI() 
		{
			StartCoroutine(adventureNodesTransition.FadeUIIn());
		}

		public void FadeOutArenaUI() 
		{
			StartCoroutine(adventureNodesTransition.FadeUIOut());
		}
	}
}
