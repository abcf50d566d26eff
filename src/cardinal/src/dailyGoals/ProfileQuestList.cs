/*
 * Renders a profile's quest list, spawning one quest item per entry of the model list and, while
 * fewer than maxQuestCount items exist, a trailing placeholder slot. Each item's
 * QuestDismissClicked event starts a coroutine that asks for confirmation and runs DismissQuest
 * behind a spinner. On success it turns off Dismissable on every quest, animates the dismissed
 * item out, shows the current and offered quests, swaps in the granted quest and animates it back
 * in. Then, when a ProfileController is found and GetProfile succeeds, it reloads the profile.
 * Failures other than a disconnect show an error dialog.
 */
using System.Collections;
using System.Collections.Generic;
using cardinal.data;
using cardinal.src.dailyGoals;
using cardinal.src.dailyGoals.data;
using cardinal.src.dialogs;
using cardinal.src.profile;
using cardinal.src.profile.messages.commands;
using cardinal.src.ui.commands;
using solnerex.core;
using solnerex.core.achievements;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.events;
using solnerex.core.localization;
using UnityEngine;

namespace cardinal.src.dailyGoals
{
	public class ProfileQuestList : Subscriber<SimpleListComponent<DataComposition>>
	{
		[SerializeField]
		private SubscriptionProvider questPrefab;
		[SerializeField]
		private SubscriptionProvider futureSlotPrefab;
		[SerializeField]
		private int maxQuestCount = 3;

		private List<SubscriptionProvider> items = new List<SubscriptionProvider>();
		private SubscriptionProvider futureSlot;

		protected override void modelChanged ()
		{
			base.modelChanged();

			// The placeholder is rebuilt on each change so it is created after any newly spawned
			// items.
			if (futureSlot != null)
			{
				Destroy(futureSlot.gameObject);
				futureSlot = null;
			}

			// Starts at items.Count, so only entries past those already spawned get new items;
			// items already spawned keep their data.
			for (int i = items.Count; i < model.List.Count; i++)
			{
				var spawn = GameObjectUtil.Instantiate(questPrefab, transform);
				spawn.Data = model.List[i];
				spawn.transform.AddListener<QuestDismissClicked>(handleDismiss);
				items.Add(spawn);
			}

			if(items.Count < maxQuestCount)
			{
				futureSlot = GameObjectUtil.Instantiate(futureSlotPrefab, transform);
			}
		}

		private void handleDismiss(QuestDismissClicked evt)
		{
			StartCoroutine(dismissQuest(evt.Quest));
		}

		private IEnumerator dismissQuest(DataComposition quest)
		{
			ShowConfirmDialog confirm = new ShowConfirmDialog("quests.dismiss.confirm.title", "quests.dismiss.confirm.message");
			foreach (var step in confirm)
			{
				yield return step;
			}
			if (confirm.Confirmed)
			{
				DismissQuest dismiss = new DismissQuest(quest.GetOne<GuildQuestData>().Quest.ID);
				foreach (var step in dismiss.WithSpinner().AsCommand())
				{
					yield return step;
				}

				ErrorInfo result = dismiss.Status();
				if (result.Succeeded)
				{
					QuestDismissController questRenderer = null;

					//Disable dismissable on all quests!
					for (int q = 0; q < model.List.Count; q++)
					{
						DataComposition composition = model.List[q];
						// Items are matched to list entries by index, so items[q] is taken to be
						// the item spawned for model.List[q].
						if (composition == quest)
						{
							GameObjectUtil.GetComponentOrThrow(items[q], out questRenderer);
						}
						composition.GetOne<QuestDismissableData>().Dismissable = false;
					}

					yield return questRenderer.HideQuest();

					foreach (var step in new ShowCurrentAndOfferedQuests(5f, dismiss.NewQuest.ID))
					{
						yield return step;
					}

					var newQuest = Finder.FindOrThrow<ProfileController>().GetQuestComposition(dismiss.NewQuest);
					yield return questRenderer.ShowNewQuest(newQuest);

					ProfileController profileController;
					if (Finder.TryFind<ProfileController>(out profileController))
					{
						GetProfile command = new GetProfile(Finder.FindOrThrow<solnerex.core.account.AccountProvider>().Account);
						yield return CommandUtil.Execute(command);
						ErrorInfo getProfileResult = command.Status();
						if (getProfileResult.Succeeded)
						{
							profileController.SetupProfile(command.Profile);
						}
					}

				}
				else if(dismiss.Status().Code != DismissQuest.ERROR_DISCONNECTED)
				{
					foreach (var step in new ShowError("quests.dismiss.error.title", dismiss.ErrorReason,dismiss.Status()))
					{
						yield return step;
					}
				}
			}
		}
	}
}
