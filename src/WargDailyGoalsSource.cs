/*
 * Feeds a DailyGoals model from session messages. Initialize subscribes to guild quest messages,
 * asks for a guild update, builds the three guild models from the account data and then tries to
 * request a quest offer. That offer request waits until the quest details have arrived and the
 * account is ready. Incoming messages add, update or remove quests, and a disconnect clears the
 * goals and resets every loading flag.
 */
using cardinal.src.account;
using solnerex.core.account;
using solnerex.core.commands;
using solnerex.core.data.async;
using solnerex.core.session;
using hydra.attributes;
using hydra.dailyGoals;
using hydra.dailyGoals.messages.incoming;
using hydra.dailyGoals.messages.outgoing;
using hydra.match.messages;
using UnityEngine;

public class WargDailyGoalsSource : WargSource
{
  #region Fields

  private readonly global::hydra.dailyGoals.DailyGoals goals;
  private readonly AccountProvider accountProvider;

  /// <summary>
  /// Set from the guild update request until the quest details arrive.
  /// </summary>
  private bool loadingQuests;
  /// <summary>
  /// Stays set until an offer arrives or a granted quest settles the offer state.
  /// </summary>
  private bool loadingQuestOffer;
  /// <summary>
  /// Limits the offer request to one per session, and only the disconnect handler clears it.
  /// </summary>
  private bool requestedQuestThisSession = false;
  #endregion

  #region Lifecycle

  public WargDailyGoalsSource(global::hydra.dailyGoals.DailyGoals goals, SessionProvider sessionProvider, AccountProvider accountProvider) :
    base(sessionProvider)
  {
    this.goals = goals;
    this.accountProvider = accountProvider;
    // The disconnect listener is added here rather than in Initialize, so a disconnect resets
    // state even before Initialize has run.
    this.sessionProvider.AddListener<SessionProvider.Disconnected>(handle);
  }

  #endregion

  public override void Initialize()
  {
    // Stops a second round of subscriptions while a load is in progress or once the goals are
    // initialized.
    if (goals.Initialized || loadingQuests || loadingQuestOffer)
      return;
    sessionProvider.AddListener<GuildQuestOffer>(handle);
    // Set before anything else runs, because tryRequestOffer returns early unless an offer is
    // pending.
    loadingQuestOffer = true;
    sessionProvider.AddListener<GuildQuestGranted>(handle);
    sessionProvider.AddListener<GuildQuestDetails>(handle);
    sessionProvider.AddListener<HydraGameCompleted>(handle);
    sessionProvider.AddListener<cardinal.src.dailyGoals.messages.incoming.DismissGuildQuestSuccess>(handle);
    loadingQuests = true;
    sessionProvider.Write(new RequestGuildUpdate());

    AccountGuildData guildData = accountProvider.Account.GetOne<AccountGuildData>();
    goals.InitializeGuilds(new FighterGuildData(guildData), new MageGuildData(guildData), new ThiefGuildData(guildData));
    // Returns early while loadingQuests is still set. The quest details handler clears that flag
    // and calls this method again.
    tryRequestOffer();
  }

  /// <summary>
  /// Request a quest if it hasn't been locked.
  /// </summary>
  private void tryRequestOffer()
  {
    // Every condition must hold: details loaded, an offer still pending, no request yet this
    // session, and the account initialized.
    if (loadingQuests || !loadingQuestOffer || requestedQuestThisSession || !accountProvider.Initialized)
      return;

    FeatureLocks locks;
    // Without FeatureLocks on the account, nothing is requested yet.
    if (!accountProvider.Account.TryGetOne(out locks))
      return;

    if (locks.QuestsLocked)
    {
      // When quests are locked, a null offer is recorded instead of asking the server.
      goals.InitializeQuestChoiceOffer(null);
      return;
    }

    // The flag is set before writing, so a repeated call cannot send a second request.
    requestedQuestThisSession = true;
    sessionProvider.Write(new RequestGuildQuestOffer());
  }

  #region Message Handlers

  private void handle(GuildQuestDetails message)
  {
    // The quest array mirrors message.Info index for index, so an empty Info gives an empty quest
    // list.
    GuildQuest[] quests = new GuildQuest[message.Info.Length];
    for (int i = 0; i < message.Info.Length; i++)
      quests[i] = GuildQuest.FromSerializable(message.Info[i]);
    goals.InitializeQuests(quests);
    loadingQuests = false;
    tryRequestOffer();
  }

  private void handle(GuildQuestOffer message)
  {
    // Null and zero-length offers both become a null offer. Otherwise each Info entry becomes one
    // choice, so 2 entries of 3 quests each give 2 QuestChoice objects of 3 quests.
    if (message.Info == null || message.Info.Length == 0)
      goals.InitializeQuestChoiceOffer(null);
    else
    {
      QuestChoice[] choices = new QuestChoice[message.Info.Length];
      for (int i = 0; i < message.Info.Length; ++i)
      {
        SerializableGuildQuestInfo[] infos = message.Info[i];
        GuildQuest[] quests = new GuildQuest[infos.Length];
        for (int j = 0; j < infos.Length; ++j)
          quests[j] = GuildQuest.FromSerializable(infos[j]);
        choices[i] = new QuestChoice(quests);
      }
      goals.InitializeQuestChoiceOffer(choices);
    }
    loadingQuestOffer = false;
  }

  private void handle(GuildQuestGranted message)
  {
    // A quest granted while an offer is still pending settles the offer as null before the quest
    // is added.
    if (loadingQuestOffer)
    {
      goals.InitializeQuestChoiceOffer(null);
      loadingQuestOffer = false;
    }
    goals.AddQuest(GuildQuest.FromSerializable(message.Info));
  }

  private void handle(HydraGameCompleted message)
  {
    // Without deltas there is nothing to apply. Each delta is dispatched by its concrete type, and
    // unknown types are logged and skipped.
    if (message.QuestDeltas == null)
      return;

    foreach (GuildQuestDelta delta in message.QuestDeltas)
    {
      if (delta is GuildQuestProgressed)
        handle((GuildQuestProgressed)delta);
      else if (delta is GuildQuestCompleted)
        handle((GuildQuestCompleted)delta);
      else if (delta is GuildLeveled)
        handle((GuildLeveled)delta);
      else
        Debug.LogWarning("Unexpected GuildQuestDelta: " + delta);
    }
  }

  private void handle(cardinal.src.dailyGoals.messages.incoming.DismissGuildQuestSuccess message)
  {
    goals.RemoveQuest(message.ID);
  }

  private void handle(GuildQuestProgressed delta)
  {
    goals.UpdateQuest(GuildQuest.FromSerializable(delta.Info), false);
  }

  private void handle(GuildQuestCompleted delta)
  {
    goals.UpdateQuest(GuildQuest.FromSerializable(delta.Info), true);
  }

  private void handle(GuildLeveled delta)
  {
  }

  #endregion


  /// <summary>
  /// Clears the model and all three flags, which allows a fresh offer request in the next session.
  /// </summary>
  private void handle(SessionProvider.Disconnected evt)
  {
    goals.Clear();
    loadingQuests = false;
    loadingQuestOffer = false;
    requestedQuestThisSession = false;
  }
}
