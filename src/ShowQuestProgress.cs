using System.Collections;
using System.Collections.Generic;
using System.Linq;

using solnerex.core;
using solnerex.core.achievements;
using solnerex.core.commands;
using solnerex.core.data.async;
using solnerex.core.data.composition;
using solnerex.core.settings.serverSettings.definitions;

using cardinal.src.dailyGoals.data;
using cardinal.src.ui.commands;

using cardinal.preferences;
using cardinal.dailyGoals;

using UnityEngine;

/// <summary>
/// Shows recent quest progress, optionally filtered by breadcrumbs, together with new
/// not-yet-started offers and a gov perk. It then tags taken offers and marks progress read.
/// </summary>
public class ShowQuestProgress : Command {
	/// <summary>
	/// The standard distinctive breadcrumb this class uses for explanation of swapped quest effects.
	/// </summary>
	private const string autoReplacedBreadcrumb = "ReplacedNow";

	private ShowDialog questDialog;

	/// <summary>
	/// true means quests having any of the given breadcrumbs are dropped; false keeps only those
	/// quests.
	/// </summary>
	private bool excludeGivenBreadcrumbs = true;
	private string[] breadcrumbs;

	public ShowQuestProgress(string[] breadcrumbs = null, bool excludeGivenBreadcrumbs = true) {
		this.breadcrumbs = breadcrumbs;
		this.excludeGivenBreadcrumbs = excludeGivenBreadcrumbs;
	}

	protected override IEnumerator execute() {
		var qFinder = Finder.FindOrThrow<cardinal.src.dailyGoals.QuestProvider>();
		Achievements achievements = Finder.FindOrThrow<Achievements>();

		yield return new LoadAsyncData(qFinder, achievements);

		DataComposition dialogModel;
		// Finder.Find is used, not FindOrThrow: without a manager no perk is earned.
		var govAccess = Finder.Find<GuildAccessManager>();

		if (!QuestUtil.SkipPresentation()) {
			VersionedList<DataComposition> comps = new VersionedList<DataComposition>();
			if (qFinder.RecentProgress != null) {

				var recentByQuest = FilterBreadcrumbs(achievements, qFinder.RecentProgress);
				foreach (GuildQuest quest in recentByQuest.Values) {
					comps.Add(new DataComposition(GuildQuestData.GetDataForQuest(quest, achievements, GuildQuestData.DisplayState.InProgress)));
				}
			}
			VersionedList<DataComposition> bonusList = null;
			// Accrue NPQ .NEW offers
			var newOfferByQuest = FilterBreadcrumbs(achievements, qFinder.Quests);
			// Offers are only quests with zero progress; a started one is handled in the loop
			// further down.
			if (newOfferByQuest.Count > 0) {
				// Assemble NPQ composition
				var newOffers = newOfferByQuest
					.Where(quest => quest.Value.CurrentProgress == 0)
					.Select(q => new QuestChoice(new[] { q.Value })).ToArray();
				if (newOffers.Length > 0) { // add unlocked quests with this unlock, regardless of filters
					bonusList = new VersionedList<DataComposition>();
					QuestOfferData.GetOfferCompositions(newOffers, achievements, bonusList);
				}
				// The preference is consumed once any filtered current quest exists, even if none
				// is a new offer.
				Prefs.ShowNPQGranted.Set(false); // consume			
			}

			// Assemble gov perk composition, if earned
			DataComposition govPerkList = govAccess != null ? govAccess.GetGovPerkComposition() : null;

			// A perk or bonus list switches the dialog to the indexable layout, so an empty
			// progress list still shows.
			if (govPerkList != null || bonusList != null) {
				dialogModel = new DataComposition(new QuestListDisplayData(comps, 2, QuestListDisplayData.NotificationType.Checkable));
			} else {
				// With no content at all, the method ends here without marking anything read.
				if (comps.Count == 0) {
					yield break;
				}
				
				// Create QuestListDisplayData with available quest offers
				dialogModel = new DataComposition(
					new QuestListDisplayData(comps, 2, QuestListDisplayData.NotificationType.Checkable)
				);
			}

			// Acknowledge taking over offers from NPQ offers
			bool replacedOffers = false;
			// A quest present here with progress above zero means its offer was taken. It is
			// tagged so later views can explain the swap.
			foreach (GuildQuest quest in newOfferByQuest.Values)
			{
				// At this time we can be sure the quest offer was taken.
				if (quest.CurrentProgress > 0) {
					// Acknowledge the breadcrumb for this quest offering the reasoning based on the replacementNote.
					if (!quest.ID.Equals(AchievementID.Empty)) {
						AchievementComponent achievement;
						if (achievements.All.TryGetValue(quest.ID, out achievement)) {
							QuestBreadcrumbs breadcrumbsNow;
							achievement.TryGetOne(out breadcrumbsNow);
							breadcrumbsNow.Add(autoReplacedBreadcrumb);
							// The pack below is shown if any taken quest carries
							// FirstQuestActivated.
							replacedOffers = replacedOffers || breadcrumbsNow.Contains("FirstQuestActivated");
						}
					}
				}
			}

			// Show the dialog
			questDialog = new ShowDialog(CommonDialogs.Find().QuestsDisplay, dialogModel);
			yield return CommandUtil.Execute(questDialog);

			if (replacedOffers) {
				yield return cardinal.src.ui.presenters.buttons.AboutPresenter.ShowPack("HUG_NPQ", CommonDialogs.Find().Pack);
			}
		}

		// Reached when presentation is skipped too, so progress is never left unread on that path.
		qFinder.MarkRecentAsRead();
	}


	/// <summary>
	/// Lets a caller close the dialog this command opened. Before one exists it returns a no-op
	/// coroutine, so callers can always yield on it.
	/// </summary>
	public Coroutine CloseDialogAndWait() {
    		if (questDialog != null) {
    			return questDialog.CloseAndWait();
    		} else {
    			return CommandUtil.Execute(new Noop());
    		}
    	}
    
    /// <summary>
    /// Returns the quests kept by the breadcrumb filter. With no filter and the preference off, it
    /// returns everything if excluding and nothing if including.
    /// </summary>
    private ReadOnlyDictionary<AchievementID, GuildQuest> FilterBreadcrumbs(Achievements achievements, ReadOnlyDictionary<AchievementID, GuildQuest> quests) {
    	// short-circuit when the show-all-quests preference is on
    	bool showAllQuests = Prefs.ShowNPQGranted.Get().Get();
    	if (!showAllQuests) {
    		// or when there's no filter to apply
    		if (breadcrumbs == null || breadcrumbs.Length < 1) {
    			if (excludeGivenBreadcrumbs) {
    				return quests;
    			} else {
    				return new ReadOnlyDictionary<AchievementID, GuildQuest>(new Dictionary<AchievementID, GuildQuest>());
    			}
    		}
    	}
    	
        string showQuestBreadcrumb = "LandingCheckable";
        var filteredDictionary = new Dictionary<AchievementID, GuildQuest>();
        foreach (KeyValuePair<AchievementID, GuildQuest> kvp in quests) {
            AchievementComponent achievement;
            // Quests with no matching achievement are always dropped.
            if (achievements.All.TryGetValue(kvp.Key, out achievement)) {
                bool hasMatchingBreadcrumbs = false;
                QuestBreadcrumbs questBreadcrumbs = achievement.GetOne<QuestBreadcrumbs>();
                if (breadcrumbs != null) {
                    for(int i = 0; i < breadcrumbs.Length && !hasMatchingBreadcrumbs; ++i) {
                        hasMatchingBreadcrumbs = questBreadcrumbs.Contains(breadcrumbs[i]) ? true : hasMatchingBreadcrumbs;
                    }
                }
                
                // Keeps a quest when a match and the exclude flag disagree. For example, exclude
                // with a match drops it, and include with a match keeps it.
                if (excludeGivenBreadcrumbs != hasMatchingBreadcrumbs) {
					if (showAllQuests && kvp.Value.CurrentProgress == 0 && questBreadcrumbs.Contains(showQuestBreadcrumb)) {
						// exclude "LandingCheckable" not started quests - place separately in popup below
					} else {
                    	filteredDictionary.Add(kvp.Key, kvp.Value);
                    }
                }
            }
        }
        return new ReadOnlyDictionary<AchievementID, GuildQuest>(filteredDictionary);
    }
}
