/*
 * A base for reward dialogs. On a data change it waits displayDelay seconds, 1.5 by default, then
 * asks the subclass for the dialog data and runs ShowDialog to completion. Afterwards it invokes
 * onDialogClosed and sets RewardToDisplayCreated on the RewardController.
 */
namespace cardinal.src.rewards.rendering {
	using core.src.platform;
	using dialogs;
	using ui.commands;
	using solnerex.core;
	using solnerex.core.data.composition;
	using prefabs;
	using System.Collections;
	using UnityEngine;
	using UnityEngine.Events;

	public abstract class RewardContentsDialogController : Subscriber {

		[SerializeField] float displayDelay = 1.5f;
		[SerializeField] OnDemandPlatformPrefab dialogPrefab;
		[SerializeField] UnityEvent onDialogClosed = new UnityEvent();

		protected override void dataChanged() {
			StartCoroutine(displayDialog());
		}

		IEnumerator displayDialog() {
			yield return new WaitForSeconds(displayDelay);
			// The data is built after the delay, so subclasses read this.data as it stands at that
			// moment.
			DataComposition dialogData = generateDialogData();
			var showDialog = new ShowDialog(dialogPrefab.GetPrefab<IDialog>(), dialogData);
			while (showDialog.MoveNext()) {
				yield return showDialog.Current;
			}

			onDialogClosed.Invoke();
			Finder.TryFind<RewardController>().RewardToDisplayCreated = true;
		}

		protected abstract DataComposition generateDialogData();
	}
}
