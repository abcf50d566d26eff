/*
 * In Awake it sets itself as the class selector's callback, replacing any earlier one. When the
 * callback fires, it fades the canvas group to targetAlpha.
 */
using UnityEngine;
using cardinal.src.rewards.rendering.stingers;
using System;

namespace cardinal.src.adventure.classSelect {
	class ArenaClassSelectedHandler : MonoBehaviour {
		[SerializeField]
		private ArenaClassSelector arenaClassSelector;
		[SerializeField]
		private CanvasGroupFader groupFader;

		[SerializeField]
		private float targetAlpha;
	
		// Use this for initialization
		void Awake () {
			arenaClassSelector.CallbackAction = new Action (HandleCallbackAction);
		}

		private void HandleCallbackAction () {
			groupFader.FadeTo (targetAlpha);
		}
	}
}
