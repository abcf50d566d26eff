/*
 * Waits for the quest provider and achievements to load, then, unless presentation is skipped,
 * builds a list of quest compositions and shows it in the quests display dialog before marking
 * recent progress as read. With no quest IDs given, it includes the quest choice offers and every
 * quest; with IDs, only the matching quests. A quest is shown as "new" when it has no progress and
 * is either flagged "LandingCheckable" while ShowNPQGranted is on or listed in recent progress;
 * otherwise it is shown as in progress. The params-only constructor also decides whether tutorial
 * text is added, and clears ShowQuestTutorial when it does.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using solnerex.core;
using solnerex.core.achievements;
using solnerex.core.commands;
using solnerex.core.data.async;
using solnerex.core.data.composition;
using solnerex.core.localization;
using solnerex.core.settings.serverSettings.definitions;

using cardinal.src.dailyGoals;
using cardinal.src.dailyGoals.data;
using cardinal.src.dailyGoals.models;
using cardinal.src.dialogs;
using cardinal.src.ui.commands;

using cardinal.preferences;
using cardinal.dailyGoals;

using UnityEngine;

public class ShowCurrentAndOfferedQuests : Command {
	/// <summary>
	/// Null means no filter, so all quests plus the choice offers are shown. Both a null and an
	/// empty array produce null.
	/// </summary>
	private readonly HashSet<AchievementID> questIDs;
	/// <summary>
	/// Passed to QuestListDisplayData; the params-only constructor uses -1.
	/// </summary>
	private readonly float displayDuration;
	private readonly bool firstQuestEver;
	private const string firstQuestBreadcrumb = "CompleteAct2";

	/// <summary>
	/// Chains to the other constructor with a duration of -1 before checking the breadcrumb model.
	/// firstQuestEver is true only when the preference is set and the model has a quest, and the
	/// preference is then cleared so later instances do not repeat the tutorial.
	/// </summary>
	public ShowCurrentAndOfferedQuests(params AchievementID[] questIDs) : this(-1, questIDs) {
		BreadcrumbModel model = new BreadcrumbModel(firstQuestBreadcrumb, Achievements.Find(), Finder.FindOrThrow<QuestProvider>(), null);
		firstQuestEver = (bool)Prefs.ShowQuestTutorial.Get() && model.Quest != null;

		if (firstQuestEver) {
			Prefs.ShowQuestTutorial.Set(false);
		}
	}

	public ShowCurrentAndOfferedQuests(float displayDuration, params AchievementID[] questIDs) {
		this.displayDuration = displayDuration;

		// Example: new ShowCurrentAndOfferedQuests(5f) passes an empty params array, which becomes
		// null and so shows all quests.
		if (questIDs == null || questIDs.Length == 0) {
			this.questIDs = null;
		} else {
			this.questIDs = new HashSet<AchievementID>(questIDs);
		}
	}

	protected override IEnumerator execute() {
		var CommandFinder = Finder.FindOrThrow<cardinal.src.dailyGoals.QuestProvider>();
		Achievements achievements = Finder.FindOrThrow<Achievements>();

		// Yielding waits for both sources to load before Quests, RecentProgress and
		// QuestChoiceOffers are read.
		yield return new LoadAsyncData(CommandFinder, achievements);

		if (QuestUtil.SkipPresentation()) {
			// Recent progress is still marked read when presentation is skipped, so it is not
			// shown later.
			CommandFinder.MarkRecentAsRead();
		} else {
			VersionedList<DataComposition> gqList = new VersionedList<DataComposition>();

			IEnumerable<GuildQuest> guildQuests;
			if (questIDs == null) {
				// If the quest ids were not specified, they'll need a choice dialog
				if (CommandFinder.QuestChoiceOffers != null) {
					// Add the choice offers data
					QuestOfferData.GetOfferCompositions(CommandFinder.QuestChoiceOffers, achievements, gqList);
				}

				// all quests
				guildQuests = CommandFinder.Quests.Values;
			} else {
				// programmer controlled, only show the specified quests
				guildQuests = CommandFinder.Quests.Values.Where(quest => questIDs.Contains(quest.ID));
			}

			foreach (GuildQuest quest in guildQuests) {
				DataComponent questData;
				bool showNPQCheckable = false;
				AchievementComponent achievement;
				if ((bool)Prefs.ShowNPQGranted.Get() &&
				    achievements.All.TryGetValue(quest.ID, out achievement) &&
				    achievement.GetOne<QuestBreadcrumbs>().Contains("LandingCheckable")) {
					showNPQCheckable = true;
				}
				// Example: a quest at 0 progress that is in RecentProgress is added as new offer
				// data wrapped in QuestOfferData, while a quest at 3 progress is shown as in
				// progress whatever its flags.
				if (quest.CurrentProgress == 0 && (showNPQCheckable || CommandFinder.RecentProgress.ContainsKey(quest.ID))) {
					// new quest, show as "new"
					questData = new QuestOfferData(new DataComposition(GuildQuestData.GetDataForQuest(quest, achievements, GuildQuestData.DisplayState.New)));
				} else {
					// in progress quest, show as "progress"
					questData = GuildQuestData.GetDataForQuest(quest, achievements, GuildQuestData.DisplayState.InProgress);
				}

				gqList.Add(new DataComposition(questData));
			}
			// Cleared after the loop even when no quest used it, so the flag affects only this one
			// presentation.
			Prefs.ShowNPQGranted.Set(false);

			// With nothing to show, no dialog appears and MarkRecentAsRead is not called on this
			// path.
			if (gqList.Count > 0) {
				var questDispComp = new DataComposition(
					new QuestListDisplayData(gqList, displayDuration, QuestListDisplayData.NotificationType.Modes)
				);
				if (firstQuestEver) { // Add instruction about how to look at the quests
					questDispComp.Add(new DialogTitleData(new LocalizedString("questsunlocked.stinger")));
					questDispComp.Add(new DialogMessageData(new LocalizedString("questsunlocked.tutorial"), true));
				}
				var showQuestDisp = new ShowDialog(CommonDialogs.Find().QuestsDisplay, questDispComp);

				yield return CommandUtil.Execute(showQuestDisp);

				// Marked read only after the dialog command finishes.
				CommandFinder.MarkRecentAsRead();
			}
		}

		// Only logs an error if offers remain after the command; it neither stops nor retries.
		if (CommandFinder.QuestChoiceOffers != null && CommandFinder.QuestChoiceOffers.Count > 0) {
			Debug.LogErrorFormat("{0} choices remain after {1}", CommandFinder.QuestChoiceOffers.Count, GetType().Name);
		}
	}
}
