/*
 * Keeps a button non-interactable while an AnimatedContentList is mid-transition by copying
 * PageReady every frame. Missing hookups log an error on every frame instead.
 */
namespace cardinal.src.ui {

	using UnityEngine;
	using UnityEngine.UI;

	public class ButtonWaitForPageReady
		: MonoBehaviour
	{
		#region hookups
			[SerializeField]
			private AnimatedContentList waitForReady;

			[SerializeField]
			private Button buttonToWait;
		#endregion

		private void Update() {
			if (this.waitForReady != null && this.buttonToWait != null) {
				this.buttonToWait.interactable = this.waitForReady.PageReady;
			} else {
				Debug.LogError("Failed to wait for page ready. Ensure buttons and dependencies are hooked up");
			}
		}

	}

}
