/*
 * Holds a highlight flag read each frame by CampaignChoiceHighlightAnimator components on its
 * descendants.
 */
namespace cardinal.src.rewards.rendering {
	using UnityEngine;

	public class CampaignChoiceHighlight : MonoBehaviour {
		public bool Highlighted;
	}
}
