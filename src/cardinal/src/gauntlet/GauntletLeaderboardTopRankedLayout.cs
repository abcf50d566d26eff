/*
 * Builds the top-ranked leaderboard list each time the subscribed model changes. Standings are
 * sorted by points, a header entry goes first, and the current account's row is flagged. When the
 * account is not among the first eleven rows but has a standing, a separate player row is built
 * under playerParent. Every row, header included, uses the same standingRenderer prefab.
 */
namespace cardinal.src.gauntlet {
  using cardinal.src.ui;
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using UnityEngine;

  public class GauntletLeaderboardTopRankedLayout : Subscriber<TopRankedLeaderboardData>, IPrefabProvider<GauntletLeaderboardData> {
    #region Fields

    [SerializeField]
    private GauntletLeaderboardStandingRenderer standingRenderer;
    [SerializeField]
    private Transform listParent;
    [SerializeField]
    private Transform playerParent;
    [SerializeField]
    private Transform bottomFrame;
    private solnerex.core.commands.CommandExecutor executor;
    private solnerex.core.session.SessionProvider session;
    private solnerex.core.account.AccountProvider accountProvider;

    #endregion

    #region Methods

    private void Awake() {
      solnerex.core.Finder.FindOrThrow(out executor);
      solnerex.core.Finder.FindOrThrow(out session);
      solnerex.core.Finder.FindOrThrow(out accountProvider);
    }

    protected override void modelChanged() {
      // OrderByDescending is stable, so standings with equal points keep their source order.
      var orderedStandings = model.Leaderboard.Standings.OrderByDescending(standing => standing.Points).ToList();
      var items = new List<GauntletLeaderboardData>(1 + orderedStandings.Count);
      // The leading header entry is why the list capacity is one more than the standing count.
      items.Add(new GauntletLeaderboardData(true));
      var playerIsInTopGroup = false;
      // Zero-based, with the header not counted; the third sorted standing gets 2.
      var visibleRank = 0;
      foreach (var standing in orderedStandings) {
        if (standing.AccountID == accountProvider.Account.AccountID) {
          // Ranks 0 through 10 count as the top group; a player row beyond that does not hide the
          // separate bottom row.
          if (visibleRank < 11) {
            playerIsInTopGroup = true;
          }
          items.Add(new GauntletLeaderboardData(standing.DisplayName, standing.AccountID, Convert.ToInt32(standing.Points), visibleRank++, true));
        } else {
          items.Add(new GauntletLeaderboardData(standing.DisplayName, standing.AccountID, Convert.ToInt32(standing.Points), visibleRank++, false));
        }
      }
      CardinalListUtil.GenerateItems(items, this, listParent);

      // The bottom frame is hidden when the player already appears in the top group or has no
      // standing at all.
      if (playerIsInTopGroup || model.Leaderboard.PlayerStanding == null) {
        bottomFrame.gameObject.SetActive(false);
      } else {
        var playerData = new List<GauntletLeaderboardData>(1);
        // This row takes its rank from the server's PlayerRank and its name from the account's
        // Username, not from the sorted list.
        playerData.Add(new GauntletLeaderboardData(accountProvider.Account.Username, accountProvider.Account.AccountID, Convert.ToInt32(model.Leaderboard.PlayerStanding.Points), model.Leaderboard.PlayerRank, true));
        CardinalListUtil.GenerateItems(playerData, this, playerParent);
      }
    }

    public solnerex.core.data.IView<GauntletLeaderboardData> GetPrefab(GauntletLeaderboardData datum) {
      return standingRenderer;
    }
    #endregion
  }
}
