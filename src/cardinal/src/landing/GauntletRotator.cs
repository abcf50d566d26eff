/*
 * Rotates a banner through the active tournaments and shows a countdown for the current one.
 * `Start` resolves the session, session options, tournament provider and feature locks, and
 * creates the enumerator. `Update` does nothing until the provider, session and options all report
 * initialized. After that, each frame may switch the shown tournament, and unless
 * `ArenaVersusLocked` is set, it writes the state label and the remaining time from a
 * `GauntletTimerMoment`. `rotateAt` starts at `Start`'s time, so the first initialized `Update`
 * picks a tournament.
 */
using UnityEngine;
using UnityEngine.UI;
using solnerex.core;
using solnerex.core.asynctournament;
using solnerex.core.session;
using solnerex.core.wargServer;
using solnerex.core.tournament;
using solnerex.core.localization;
using cardinal.src.account;
using cardinal.src.gauntlet;
using cardinal.landing;

namespace cardinal.src.landing
{
  public class GauntletRotator : MonoBehaviour
  {
    [SerializeField]
    private FreeTypePluginTextArea gauntletTitle;
    [SerializeField]
    private FreeTypePluginTextArea timer;

    /// <summary>
    /// The interval is in seconds, measured against `Time.time`. Zero or less means one tournament
    /// is picked and the banner never rotates after that.
    /// </summary>
    [SerializeField]
    private float rotationInterval = 3.0f;

    private SessionProvider session;
    private ISessionOptions sessionOptions;
    private AsyncTournamentsProvider asyncTournamentProvider;
    private AsyncTournamentDefinition tournament = null;
    private FeatureLocks locks;
    private float rotateAt;
    private GauntletRotatorEnumerator enumerotation;

    private void Start()
    {
      Finder.FindOrThrow(out session);
      Finder.FindOrThrow(out sessionOptions);

      asyncTournamentProvider = AsyncTournamentsProvider.Find();

      var account = Finder.FindOrThrow<solnerex.core.account.AccountProvider>().Account;
      locks = account.GetOne<FeatureLocks>();

      this.enumerotation = new GauntletRotatorEnumerator(this.asyncTournamentProvider);

      // The timer is hidden when `ArenaVersusLocked` is set, and `Update` also skips writing its
      // text in that case.
      if (locks.ArenaVersusLocked)
      {
        timer.gameObject.SetActive(false);
      }
      else
      {
        timer.gameObject.SetActive(true);
      }

      rotateAt = Time.time;
    }

    private void Update()
    {
      if (asyncTournamentProvider.Initialized && session.Initialized && sessionOptions.Initialized)
      {
        this.rotateGauntletIfNeeded();
        if (tournament != null && !locks.ArenaVersusLocked)
        {
          // The moment is rebuilt every frame from the server's current time and the session's
          // leaderboard buffer.
          var moment = new GauntletTimerMoment(tournament, session.Session.ServerTimeNow(), sessionOptions.LeaderboardBuffer);
          timer.Text = string.Format("{0} {1}", getStateText(moment.State), getStateTimer(moment.NextExpiration));
        }
      }
    }

    private void rotateGauntletIfNeeded()
    {
      AsyncTournamentDefinition target = this.tournament;
      if (Time.time >= rotateAt)
      {
        if (rotationInterval > 0.0f)
        {
          target = this.enumerotation.GetNext();
          // Adding to `rotateAt` keeps a fixed schedule: starting at 0 with an interval of 3,
          // rotations happen at 0, 3, 6 and so on. If `Update` first runs later, it catches up
          // with one rotation per call until `rotateAt` passes `Time.time`.
          rotateAt += rotationInterval;
        }
        else if (this.tournament == null)
        {
          target = this.enumerotation.GetNext();
          // Setting `rotateAt` to `MaxValue` stops any further picks once the single tournament
          // has been chosen.
          rotateAt = float.MaxValue;
        }
      }
      // This is a reference comparison, so the title is only rewritten when a different definition
      // is chosen.
      if (this.tournament != target)
      {
        this.tournament = target;
        string title = this.tournament.Title.DisplayText;
        // An empty display title falls back to the definition's `Name`.
        if (title.IsEmpty())
        {
          gauntletTitle.Text = this.tournament.Name;
        }
        else
        {
          gauntletTitle.Text = title;
        }
      }
    }

    private LocalizedString getStateText(GauntletState state)
    {
      switch (state)
      {
        case GauntletState.Preview:
          return L.LT("gauntlet.timer.starts_in");

        case GauntletState.Open:
          return L.LT("gauntlet.timer.entry_closes_in");

        case GauntletState.EntryClosed:
          return L.LT("gauntlet.timer.ends_in");

        case GauntletState.AwaitingLeaderboards:
          return L.LT("gauntlet.timer.leaderboards_in");

        case GauntletState.Resolved:
          return L.LT("gauntlet.timer.disappears_in");
        // Any state not listed gives an empty label.
        default:
          return string.Empty;
      }
    }

    private string getStateTimer(WargTime? nextExpiration)
    {
      // With no expiration, the timer part is empty and the text is just the label followed by a
      // space.
      return !nextExpiration.HasValue ? 
        string.Empty : getTimeDisplay(nextExpiration.Value);
    }

    private string getTimeDisplay(WargTime dateTime)
    {
      string result;

      System.TimeSpan timeLeft = dateTime - session.Session.ServerTimeNow();
      // Anything under a minute, including a time already past, shows the less-than-a-minute text.
      if (timeLeft.TotalMinutes < 1.0)
      {
        result = L.LT("gauntlet.timer.lessThanAMinute");
      }
      else
      {
        // The format is days:hours:minutes, each padded to two digits; for example, 1 day, 2 hours
        // and 5 minutes shows as "01:02:05". Seconds are dropped.
        result = string.Format("{0}:{1}:{2}", timeLeft.Days.ToString("D2"), timeLeft.Hours.ToString("D2"), timeLeft.Minutes.ToString("D2"));
      }

      return result;
    }
  }
}
