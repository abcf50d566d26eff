/*
 * Drives the campaign choice dialog's animator from CampaignChoiceReturnData. Before a choice is
 * committed, pointer hovers toggle named animator bools. After commit, a dirty update sets
 * isCurrency and fires the choice's own trigger. SignalDone closes the dialog.
 */
namespace cardinal.src.rewards.rendering {
	using cardinal.src.dialogs;
	using cardinal.src.rewards.data;
	using prefabs;
	using UnityEngine;

	[RequireComponent(typeof(Animator))]
	public class CampaignChoiceAnimator : VersionedSubscriber<CampaignChoiceReturnData> {

		[SerializeField] Dialog dialog;

		Animator animator;

		protected override void start() {
			animator = GetComponent<Animator>();
		}

		protected override void dirtyUpdate() {
			if (model.Committed) {
				animator.SetBool("isCurrency", model.IsCurrency);
				animator.SetTrigger(model.AnimatorTrigger);
			}
		}

		/// <summary>
		/// Pointer events pass the bool's name. They are ignored once committed, so hovering cannot
		/// change the animator after the choice.
		/// </summary>
		public void ChoicePointerEntered(string toggle) {
			if (!model.Committed) {
				animator.SetBool(toggle, true);
			}
		}

		public void ChoicePointerExited(string toggle) {
			if (!model.Committed) {
				animator.SetBool(toggle, false);
			}
		}

		public void SignalDone() {
			dialog.Close();
		}
	}
}
