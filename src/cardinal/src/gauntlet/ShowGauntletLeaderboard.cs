/*
 * Requests the top-ranked standings for a tournament through the session, showing a spinner while
 * it waits. On success, it shows the gauntlet leaderboard dialog with the tournament definition,
 * the progress and the standings. If the response is not Success, it logs a warning and no dialog
 * is shown. The dialog command is wrapped with an interrupt and kept in a field.
 */
using System.Collections;
using solnerex.core.asynctournament;
using solnerex.core.asynctournament.commands;
using solnerex.core.asynctournament.messages;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.session;
using solnerex.core.session.commands;
using UnityEngine;
using cardinal.src.dialogs;
using cardinal.src.ui.commands;

namespace cardinal.src.gauntlet 
{
  public class ShowGauntletLeaderboard : Command 
  {
    private readonly AsyncTournamentDefinition tournamentDef;
    private readonly AsyncTournamentProgress progress;
    private InterruptableCommand dialog;

    public ShowGauntletLeaderboard(AsyncTournamentDefinition tDef, AsyncTournamentProgress p)
    {
      this.tournamentDef = tDef;
      this.progress = p;
    }

    protected override IEnumerator execute()
    {
      // Get the leaderboards
      var session = Finder.FindOrThrow<SessionProvider>();
      var tournamentLeaderboardDataMonitor = new WriteToSessionAndAwaitResponse<AsyncTournamentLeaderboardTopRankedStandings, JoinAsyncTournamentError>(session, new GetTopRankedStandings(tournamentDef.ID, 20), null, null);
      yield return tournamentLeaderboardDataMonitor.WithSpinner();
      // The composition is built before the result check but is only used on the success path,
      // where the standings are added to it.
      var dataComp = new DataComposition(new DataComponent[] { new AsyncTournamentDataComponent(tournamentDef, progress) });
      if(tournamentLeaderboardDataMonitor.ResponseResult != SessionResponseResult.Success)
      {
        Debug.LogWarning("Got failure trying to get leadeboard data.");
      }
      else
      {
        dataComp.Add(new TopRankedLeaderboardData(tournamentLeaderboardDataMonitor.SuccessResponse));
        {
          // This local `dialog` is the dialog taken from `CommonDialogs`. It hides the field of
          // the same name, which holds the interruptable command built from it.
          var dialog = CommonDialogs.Find().GauntletLeaderboard;
          this.dialog = new ShowDialog(dialog, dataComp).WithInterrupt();
          yield return Finder.FindOrThrow<CommandExecutor>().Execute(this.dialog);
        }
      }
    }
  }
}
