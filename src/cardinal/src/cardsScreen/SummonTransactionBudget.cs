/*
 * Triggers the instantiator on this object each time the commerce model changes. If a dialog is
 * assigned, the trigger waits in a coroutine until the dialog reports Open; otherwise it fires at
 * once.
 */
using cardinal.src.cardsScreen.data;
using cardinal.src.dialogs;
using System.Collections;
using solnerex.core.util.instantiation;
using UnityEngine;

namespace cardinal.src.cardsScreen
{
	public class SummonTransactionBudget : Subscriber<CardCommerceData>
	{
		[SerializeField] private Dialog dialog;
		private ITriggeredInstantiator instantiator;

		private void Awake()
		{
			instantiator = GameObjectUtil.GetMonoInterfaceOrThrow<ITriggeredInstantiator>(gameObject);
		}

		protected override void modelChanged()
		{
			base.modelChanged();

			if (dialog != null)
			{
				// Each model change starts its own coroutine, so several changes before the dialog
				// opens each lead to one instantiation.
				StartCoroutine(waitForOpenDialogThenInstantiate());
			}
			else
			{
				instantiator.Instantiate();
			}
		}

		private IEnumerator waitForOpenDialogThenInstantiate()
		{
			while (dialog.State != DialogState.Open)
			{
				yield return null;
			}

			instantiator.Instantiate();
		}
	}
}
