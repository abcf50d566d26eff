/*
 * Shows a racial perk label on a 3D reward. It waits until the parent reward controller reaches
 * Dropped. If the reward's composition has a SelectedRace, it sets localized text keyed by that
 * race and fires ON. It then waits for Opening and fires OFF.
 */
namespace cardinal.src.rewards.rendering {
	using solnerex.core.data.composition;
	using localization;
	using System.Collections;
	using UnityEngine;

	[RequireComponent(typeof(FreeTypePluginTextArea))]
	public class RewardRacialPerkLabel : MonoBehaviour {

		Animator animator;

		void Start() {
			animator = GetComponentInParent<Animator>();
			StartCoroutine(WaitForDrop());
		}

		IEnumerator WaitForDrop()
		{
			Reward3DController controller = GetComponentInParent<Reward3DController>();
			FreeTypePluginTextArea text = GetComponent<FreeTypePluginTextArea>();

			// Polled once per frame; the label stays untouched until the drop.
			while (controller.State != RewardStates.Dropped) {
				yield return null;
			}

			DataComposition composition = controller.RewardComposition;
			SelectedRace selectedRace = null;
			if (composition.TryGetOne(out selectedRace)) {
				text.Text = L.LT(string.Format("rewards.racialperk.label.{0}", selectedRace.Selected));
				animator.SetTrigger("ON");
			}

			while (controller.State != RewardStates.Opening) {
				yield return null;
			}

			// OFF fires even when no race was found and ON never fired.
			animator.SetTrigger("OFF");
		}
	}
}
