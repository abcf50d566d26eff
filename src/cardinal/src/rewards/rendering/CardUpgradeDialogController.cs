/*
 * When a CardLevelUpEarned arrives, it runs ShowCardProgressionOffer step by step and adds the
 * resulting card to the model's composition as ArchetypesEarned, then fires the instantiator.
 * Finished is false while this runs and true once it is done.
 */
namespace cardinal.src.rewards.rendering {
	using cardinal.cardProgression.commands;
	using cardinal.src.cardProgression;
	using cardinal.src.dialogs;
	using cardinal.src.rewards.data;
	using core.src.platform;
	using solnerex.core.archetypes;
	using solnerex.core.platform;
	using System.Collections;
	using UnityEngine;

	public class CardUpgradeDialogController : Subscriber<CardLevelUpEarned> {

		[SerializeField] TriggeredInstantiator instantiator;
		[SerializeField] OnDemandPlatformPrefab upgradeDialog;

		public bool Finished { get; private set; }

		protected override void modelChanged() {
			StartCoroutine(showUpgradeOffer());
		}

		IEnumerator showUpgradeOffer() {
			Finished = false;
			var showOffer = new ShowCardProgressionOffer(model.Offer, upgradeDialog.GetPrefab<IDialog>(), model.IsInTesting);
			while (showOffer.MoveNext()) {
				yield return showOffer.Current;
			}

			// FinalCard is read only after the offer has run to completion. It is wrapped as a
			// one-element array and added before the instantiator fires.
			ArchetypeComponent[] archetypeComponent = new ArchetypeComponent[] { showOffer.FinalCard };
			model.Composition.Add<ArchetypesEarned>(new ArchetypesEarned(archetypeComponent));

			instantiator.Instantiate();

			Finished = true;
		}
	}
}
