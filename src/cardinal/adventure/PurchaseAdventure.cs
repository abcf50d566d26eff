/*
 * Buys an adventure product and waits until the selected adventure model reflects it. It shows a
 * spinner and, in Quest mode, first saves a pref and waits for the save. It then runs the purchase
 * inside its own coroutine and closes the spinner. Finally it either waits for the model version
 * to move or shows an error dialog.
 */
using System.Collections;
using cardinal.src.ui.commands;
using solnerex.core.archetypes;
using solnerex.core.commands;
using solnerex.core.localization;
using solnerex.core.settings.serverSettings.save;
using solnerex.core.settings.serverSettings.definitions;
using cardinal.preferences;
using hydra.commerce.commands;

namespace cardinal.adventure
{
	public class PurchaseAdventure : Command
	{
		public LocalizedString FailReason { get; private set; }
		public bool Success { get; private set; }

		private readonly int currencyName;
		private readonly ArchetypeID product;

		public PurchaseAdventure(int currencyName, ArchetypeID product)
		{
			this.currencyName = currencyName;
			this.product = product;
		}

		protected override IEnumerator execute()
		{
			AdventureProvider adventureProvider = AdventureProvider.Find();
			CommandExecutor executor = solnerex.core.Finder.FindOrThrow<CommandExecutor>();

			AdventureModel model = adventureProvider.SelectedAdventure;
			// Captured before the purchase so the success path can tell when the model has been
			// refreshed.
			ulong versionBeforePurchase = model.Version;

			ShowSpinner showWaiting = new ShowSpinner();
			executor.Execute(showWaiting);

			SaveRequest saveSetting = null;
			if (adventureProvider.SelectedMode == AdventureModes.Quest)
			{
				saveSetting = Prefs.ShowAdventurePVEUnlockTutorial.Set(false);
				while (!saveSetting.Completed) yield return null;
			}

			PurchaseAndOpenProductsCommand purchase = new PurchaseAndOpenProductsCommand(currencyName, product);
			// Iterating the purchase here runs it inside this command, so the steps below start
			// only after it finishes.
			foreach (object step in purchase) yield return step;

			showWaiting.Close();
			while (!showWaiting.Completed) yield return null;

			if (purchase.Success)
			{
				Success = true;
				if (adventureProvider.SelectedMode == AdventureModes.Quest)
				{
					Prefs.ShowArenaBossLockAnim.Set(true);
				}

				// Waiting for the adventure model to be refreshed presents a slight delay before
				// opening the adventure. This is implicit in the state of things since we need to
				// wait for updated rewards data from the server to perform the reveal.
				while (model.Version == versionBeforePurchase) yield return null;
			}
			else
			{
				Success = false;
				ShowError error = new ShowError(
					"commerce.error.title",
					"commerce.error.purchase.unspecific",
					purchase.Status());
				// The error dialog also runs inline, so this command completes only once the
				// dialog's steps are done.
				foreach (object step in error) yield return step;
			}
		}
	}
}
