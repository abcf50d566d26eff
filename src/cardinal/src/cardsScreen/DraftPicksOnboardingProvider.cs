/*
 * Holds the scene-assigned anchor and prefab that DraftPicksOnboarding uses to place its
 * draft-pick prompt.
 */
using UnityEngine;
namespace cardinal.src.cardsScreen {
	class DraftPicksOnboardingProvider : MonoBehaviour {
		[SerializeField]
		GameObject tutorialAnchor;

		public GameObject TutorialAnchor {
			get { return tutorialAnchor; }
		}

		[SerializeField]
		GameObject tutorialPrefab;

		public GameObject TutorialPrefab {
			get { return tutorialPrefab; }
		}
	}
}
