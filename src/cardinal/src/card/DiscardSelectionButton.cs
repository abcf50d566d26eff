/*
 * Shows a confirm button for an entity while the reveal dialog treats it as a discard, and passes
 * clicks on to the selection control. The start coroutine waits for the reveal control to
 * initialize before taking its model and the selection control. Until then update does nothing and
 * clicks are ignored.
 */
namespace cardinal.src.card
{
	using solnerex.core;
	using solnerex.core.match;
	using cardinal.src.match.selection.revealDialog;
	using System.Collections;
	using UnityEngine;
	using UnityEngine.UI;

	internal class DiscardSelectionButton : Subscriber<EntityComponent>
	{
		[SerializeField]
		private Button confirmButton;

		[SerializeField]
		private GameObject buttonAnchor;

		private RevealModel revealModel;
		private HydraSelectionControl selection;

		private ulong cached;

		private void Awake()
		{
			// The button stays non-interactable until the reveal model first allows confirming.
			confirmButton.interactable = false;
			confirmButton.onClick.AddListener(confirmClick);
		}

		protected override void start()
		{
			base.start();
			StartCoroutine(initialize());
		}

		private IEnumerator initialize()
		{
			RevealControl control = Finder.FindOrThrow<RevealControl>();

			while (control.Initialized == false)
			{
				yield return null;
			}

			revealModel = control.Model;
			Finder.FindOrThrow(out selection);
		}

		protected override void onDestroy()
		{
			// Pairs with the listener added in Awake.
			confirmButton.onClick.RemoveListener(confirmClick);
			base.onDestroy();
		}

		private void confirmClick()
		{
			if (selection != null && revealModel.AllowConfirm)
			{
				selection.Confirm();
			}
		}

		protected override void modelChanged()
		{
			base.modelChanged();

			// Clearing the cache makes a newly assigned entity be re-evaluated on the next update.
			cached = 0;
		}

		protected override void update()
		{
			base.update();

			if (revealModel != null && cached != revealModel.Version)
			{
				cached = revealModel.Version;

				// The anchor is shown only when the reveal holds at least one entity and this
				// entity is one of its discards.
				buttonAnchor.SetActive(revealModel.Entities.Count > 0 && revealModel.IsDiscard(model));

				confirmButton.interactable = revealModel.AllowConfirm;
			}
		}
	}
}
