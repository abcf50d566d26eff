/*
 * Reveals victory tokens one at a time from a coroutine. ShowVictoryTokens walks the tokens in
 * array order, plays each active one and waits until its DisplayNextCollect flag is set. It then
 * triggers CountDone on the shared animator and waits for FadeInFinished.
 */
using System.Collections;
using UnityEngine;

namespace cardinal.src.adventure.adventureMap {
	public class ConfigureArenaMapVictoryTokens : MonoBehaviour {

		[SerializeField]
		private ArenaVictoryAnimEvents[] tokens;

		[SerializeField]
		private Animator victoryAnimator;

		public bool FadeInFinished;

		[SerializeField]
		private string increaseWinningsTriggerParamater = "IncreaseWinnings";
		[SerializeField]
		private string exitTriggerParameter = "Exit";

		public IEnumerator ShowVictoryTokens () {
			FadeInFinished = false;
			for (int i = 0; i < tokens.Length; ++i) {
				ArenaVictoryAnimEvents tokenAnim = tokens[i];
				if (tokenAnim.IsVictory) {
					tokenAnim.RunVictoryAnim();
					while (!tokenAnim.DisplayNextCollect) {
						yield return null;
					}
					// The animator object is turned on after the first victory token finishes, so
					// it stays inactive when no token is a victory.
					if (!victoryAnimator.gameObject.activeInHierarchy) {
						victoryAnimator.gameObject.SetActive(true);
					}
				}
			}
			victoryAnimator.SetTrigger("CountDone");
			while (!FadeInFinished) {
				yield return null;
			}
		}

		public void IncreaseWinnings () {
			victoryAnimator.SetTrigger(increaseWinningsTriggerParamater);
		}

		public void Exit () {
			victoryAnimator.SetTrigger(exitTriggerParameter);
		}
	}
}
