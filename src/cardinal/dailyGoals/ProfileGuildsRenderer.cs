/*
 * Fills the profile's three guild panels. Start loads the account and daily goals through the
 * command executor, then hands each guild model to its serialized renderer. The models are
 * assigned only after that load finishes, so the renderers have no model until then.
 */
using System.Collections;
using solnerex.core;
using solnerex.core.account;
using solnerex.core.commands;
using solnerex.core.data.async;
using solnerex.core.data.providers;
using UnityEngine;
using hydra.dailyGoals;

namespace cardinal.dailyGoals
{
  public class ProfileGuildsRenderer : MonoBehaviour
  {
    #region Editor Exposed

    [SerializeField]
    private ProfileGuildRenderer fighter;
    [SerializeField]
    private ProfileGuildRenderer mage;
    [SerializeField]
    private ProfileGuildRenderer thief;

    #endregion

    private IEnumerator Start()
    {
      CommandExecutor exe = Finder.FindOrThrow<CommandExecutor>();
      AccountProvider account = DataProvider.Get<AccountProvider>();
      global::hydra.dailyGoals.DailyGoals dailyGoals = DataProvider.Get<global::hydra.dailyGoals.DailyGoals>();
      yield return exe.Execute(new LoadAsyncData(account, dailyGoals));

      fighter.Model = dailyGoals.FighterGuild;
      mage.Model = dailyGoals.MageGuild;
      thief.Model = dailyGoals.ThiefGuild;
    }
  }
}
