/*
 * Drives the landing screen's start-up sequence. Start sets tutorial button statuses and loads
 * daily goals and the message of the day. It then runs the intro, the tooltips and a series of
 * dialogs and tutorials one after another, using the landing model's seen flags and open mode to
 * choose which to show.
 */
using cardinal.dailyGoals;
using cardinal.src.campaign;
using cardinal.src.commerce;
using cardinal.src.landing;
using cardinal.src.mobilePromotions;
using solnerex.core.account;
using solnerex.core.commands;
using System.Collections;
using cardinal.src.ui;
using solnerex.core.data.async;
using solnerex.core.settings.serverSettings.definitions;
using hydra.attributes;
using UnityEngine;
using cardinal.preferences;
using cardinal.src.ranked;
using hydra.dailyGoals;
using cardinal.src.commerce.commands;

public class LandingScene : global::UnityEngine.MonoBehaviour
{
  [SerializeField]
  private LandingButtonTooltipDemonstrator tooltipDemonstrator = null;
  /// <summary>
  /// As a coroutine, each yielded command finishes before the next one starts, so the dialogs
  /// appear one at a time in the order written.
  /// </summary>
  private IEnumerator Start()
  {
    var exe = solnerex.core.Finder.FindOrThrow<CommandExecutor>();
    var model = solnerex.core.Finder.FindOrThrow<LandingModel>();
    AccountComponent account = solnerex.core.Finder.FindOrThrow<AccountProvider>().Account;
    LandingFunnelToProfileTutorial profileTutorial;
    solnerex.core.Finder.TryFind(out profileTutorial);
    // Runs before the first yield, so the button statuses are applied inside the Start call
    // without waiting for the async data.
    setButtonStatusesFromTutorialFunnels(profileTutorial);

    var dailyGoals = solnerex.core.Finder.FindOrThrow<DailyGoals>();
    var motd = solnerex.core.Finder.FindOrThrow<WargMotd>();
    // Later steps read QuestChoiceOffers, so they depend on this load having completed.
    yield return exe.Execute(new LoadAsyncData(dailyGoals, motd));

    if (Prefs.ShowProfileTutorial)
      model.Clear();

    yield return exe.Execute(new ChangeSceneIntro());

    yield return StartCoroutine(tooltipDemonstrator.ShowTooltips());

    yield return exe.Execute(new ShowMotd());
    yield return exe.Execute(new ShowCardChangesIfNeeded());
    // Quests show when they have not been seen or when at least one choice offer is waiting, and a
    // null offer list counts as none. AcknowledgeQuests runs only after the dialog command
    // completes.
    if (!model.SeenQuests || (dailyGoals.QuestChoiceOffers != null && dailyGoals.QuestChoiceOffers.Count > 0))
      yield return exe.Execute(new ShowCurrentAndOfferedQuests().Then(() => model.AcknowledgeQuests()));

    if (!model.SeenRankedCountdown)
      yield return exe.Execute(new cardinal.src.ranked.SeasonTimer.ShowRankedSeasonCountdownDialog(solnerex.core.Finder.FindOrThrow<RankProvider>().CurrentRank, false, false).Then(() => model.AcknowledgeRankedCountdown()));

    if (model.OpenMode == default(LandingModel.OpenModes))
      yield return exe.Execute(new GoldTutorial());
    // profileTutorial came from TryFind and may be null.
    if (profileTutorial != null)
      profileTutorial.CheckForTutorial();

    // This clear comes after the gold tutorial check, so that check still sees the open mode as it
    // was set.
    if(model.OpenMode == LandingModel.OpenModes.DeckSelect)
    {
      model.Clear();
    }

    yield return AppiraterHandler.UpdateLoginCount();
  }

  /// <summary>
  /// Either tutorial may be absent because both come from TryFind. When the pack tutorial
  /// preference is off, the profile funnel runs after the pack one, so its statuses are the ones
  /// left in place.
  /// </summary>
  private void setButtonStatusesFromTutorialFunnels(LandingFunnelToProfileTutorial profileTutorial)
  {
    PacksTutorialPrompt packsTutorial;
    solnerex.core.Finder.TryFind(out packsTutorial);
    if (packsTutorial != null)
      packsTutorial.SetButtonStatusesFromFunnel();
    if (!Prefs.ShowPackTutorial && profileTutorial != null)//if the pack tutorial doesn't show, set the button statuses from profile funnel
      profileTutorial.SetButtonStatusesFromFunnel();
  }
}
