/*
 * Shows a tutorial prompt in either a wide or a narrow panel, each with its own Animator and Text.
 * Show is a coroutine that activates the chosen panel, sets its "active" flag and writes the
 * prompt. With blocking false, it then waits for an input press or a TutorialPromptComplete call
 * before clearing "active". Close clears both flags and deactivates each panel once its animator
 * reaches "Off".
 */
using System.Collections;
using UnityEngine;
using solnerex.core.input;
using UnityEngine.UI;

namespace zen.src.match.monobehaviours
{
	public class TutorialRenderer : MonoBehaviour {
		private solnerex.core.input.InputManager input;
		[SerializeField] private Animator wideanimator = null;
		[SerializeField] private Animator narrowAnimator = null;
		[SerializeField] private Text widePromptText = null;
		[SerializeField] private Text narrowPromptText = null;

		/// <summary>
		/// Set by TutorialPromptComplete and reset by every Show; the wait loop in Show reads it.
		/// </summary>
		private bool tutorialPromptComplete = false;

		void Start(){
			input = solnerex.core.Finder.FindOrThrow<InputManager>();
		}

		public IEnumerator Show(string prompt, bool blocking, bool narrow){
			// As the last sibling, this object is drawn above its UI siblings.
			transform.SetAsLastSibling();

			var animator = (narrow ? narrowAnimator : wideanimator);

			animator.gameObject.SetActive(true);
			animator.SetBool("active", true);
			tutorialPromptComplete = false;

			var promptText = (narrow ? narrowPromptText : widePromptText);
			// Wraps bold text in a color tag, so "<b>Tap</b>" becomes
			// "<color=#008080ff><b>Tap</b></color>".
			prompt = prompt.Replace ("<b>", "<color=#008080ff><b>").Replace ("</b>", "</b></color>");
			promptText.text = prompt;

			if (!blocking) {
				// Wait for the tutorial to be finished
				while(!input.AnyPressStarted && !tutorialPromptComplete) {
					yield return null;
				}
				animator.SetBool("active", false);
			}
		}
		public void Close(){
			wideanimator.SetBool("active", false);
			narrowAnimator.SetBool("active", false);
			StartCoroutine( DisableObject(narrowAnimator, "Off"));
			StartCoroutine( DisableObject(wideanimator, "Off"));
		}
		public void TutorialPromptComplete(){
			tutorialPromptComplete = true;
		}
		IEnumerator DisableObject(Animator animator, string targetState){
			// Layer 0 is the base layer; the loop also stops once the panel is inactive in the
			// hierarchy.
			while(!animator.GetCurrentAnimatorStateInfo(0).IsName(targetState) && animator.gameObject.activeInHierarchy){
				yield return null;
			}
			animator.gameObject.SetActive(false);
		}
	}
}
