/*
 * Closes attribute intro dialog content by firing the "ClickAnywhere" animator trigger and
 * finishing after duration seconds, which default to 1.
 */
namespace cardinal.src.rewards.rendering {
	using cardinal.src.dialogs;
	using solnerex.core.commands;
	using System.Collections;
	using UnityEngine;

	public class AttributeIntroDialogCloser : MonoBehaviour, IDialogContentCloser {
		[SerializeField] Animator animator;
		[SerializeField] float duration = 1.0f;

		IEnumerator IDialogContentCloser.CloseCoroutine() {
			animator.SetTrigger("ClickAnywhere");
			yield return new WaitForSeconds(duration);
		}
	}
}
