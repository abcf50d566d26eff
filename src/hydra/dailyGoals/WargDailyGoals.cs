/*
 * DailyGoals variant that creates its session-backed source in Start and forwards each request
 * call to that source's Initialize.
 */
using solnerex.core.data.providers;
using solnerex.core.session;
using UnityEngine;

namespace hydra.dailyGoals
{
  public class WargDailyGoals : DailyGoals
  {
    private WargDailyGoalsSource source;

    private void Start()
    {
      source = new WargDailyGoalsSource(this, DataProvider.Get<SessionProvider>(), DataProvider.Get<solnerex.core.account.AccountProvider>());
    }

    protected override void request()
    {
      source.Initialize();
    }
  }
}
