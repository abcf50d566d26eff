/*
 * Mirrors the nearest ancestor CampaignChoiceHighlight flag into HighlightOn or HighlightOff
 * animator triggers, fired only when the flag changes.
 */
namespace cardinal.src.rewards.rendering {
	using UnityEngine;

	[RequireComponent(typeof(Animator))]
	public class CampaignChoiceHighlightAnimator :MonoBehaviour {
		Animator animator;
		CampaignChoiceHighlight controller;

		/// <summary>
		/// Null until the first Update, so the starting state fires its trigger once; after that,
		/// triggers fire only on a change.
		/// </summary>
		bool? previousHighlighted = null;

		void Awake() {
			GameObjectUtil.GetComponentOrThrow(this, out animator);
		}

		void Start() {
			GameObjectUtil.GetComponentOnAncestorOrThrow(this, out controller);
		}

		void Update() {
			if (previousHighlighted != controller.Highlighted || previousHighlighted == null) {
				previousHighlighted = controller.Highlighted;

				if (controller.Highlighted) {
					animator.SetTrigger("HighlightOn");
				} else {
					animator.SetTrigger("HighlightOff");
				}
			}
		}
	}
}
