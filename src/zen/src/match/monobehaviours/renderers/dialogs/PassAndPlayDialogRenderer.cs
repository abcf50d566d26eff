/*
 * Shows a blacked-out hand-over screen with a player's name. Show yields each frame until
 * OkPressed is called. FadeOut clears the blackout flag, waits half a second, then hides the
 * object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace zen.src.match.monobehaviours.renderers.dialogs
{
	public class PassAndPlayDialogRenderer : MonoBehaviour
	{
		[SerializeField]
		private Animator animator = null;

		[SerializeField]
		private Text text = null;

		private bool okPressed = false;

		public IEnumerator Show(string name)
		{
			this.text.text = name;
			// Resets the flag so a press from an earlier showing cannot end this one at once.
			this.okPressed = false;
			this.animator.gameObject.SetActive(true);
			this.animator.SetBool("BlackedOut", true);
			while (!this.okPressed)
			{
				yield return null;
			}
			yield break;
		}

		public void OkPressed()
		{
			this.okPressed = true;
		}

		public IEnumerator FadeOut()
		{
			this.animator.SetBool("BlackedOut", false);
			yield return new WaitForSeconds(0.5f);
			this.animator.gameObject.SetActive(false);
			yield break;
		}
	}
}
