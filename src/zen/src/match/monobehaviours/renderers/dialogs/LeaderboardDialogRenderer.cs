/*
 * Fetches leaderboard data and rebuilds two lists of entries, global rankings and friends, before
 * showing the dialog. Show runs ShowAndUpdateLeaderboards and copies its rankings, friend rankings
 * and ranking index. It then empties both containers and instantiates one prefab entry per row,
 * flagging the row whose account ID equals the command's account ID. Finally it sets the rankings
 * scroll position and awaits the base show, so the dialog opens already filled.
 */
using System.Collections;
using System.Collections.Generic;
using cardinal;
using solnerex.core;
using solnerex.core.commands;
using UnityEngine;
using UnityEngine.UI;
using zen.src.leaderboards;
using zen.src.menus;
using zen.src.preferences;

namespace zen.src.match.monobehaviours.renderers.dialogs
{
    public class LeaderboardDialogRenderer : DialogRenderer
    {
        LeaderBoardEntry[] rankings = null;
        LeaderBoardEntry[] friends = null;

        List<GameObject> rankingsGameObjects = new List<GameObject>();
        List<GameObject> friendsGameObjects = new List<GameObject>();

        int rankingIndex = -1;

        [SerializeField] private LeaderboardEntry prefab = null;
        [SerializeField] private GameObject friendsList = null;
        [SerializeField] private GameObject rankingsList = null;

        [SerializeField] private ScrollRect rankingsScrollRect = null;

        public override IEnumerator Show()
        {
            var command = new ShowAndUpdateLeaderboards();

            yield return CommandUtil.Execute(command);

            friends = command.friendRankings;
            rankings = command.rankings;
            rankingIndex = command.rankingIndex;
            
            //Refresh current display lists
            GameObjectUtil.DestroyAllChildren(friendsList.transform);
            // Both containers are emptied on each Show, so rows from an earlier open are not kept.
            GameObjectUtil.DestroyAllChildren(rankingsList.transform);

            foreach (var rank in rankings)
            {
                var instance = GameObjectUtil.Instantiate(prefab, rankingsList.transform);
                instance.SetUpLeaderBoardEntry(rank.Rank, rank.Username, rank.Score,
                    command.accountID == rank.AccountID);
            }
            
            foreach (var friend in friends)
            {
                var instance = GameObjectUtil.Instantiate(prefab, friendsList.transform);
                instance.SetUpLeaderBoardEntry(friend.Rank, friend.Username, friend.Score, command.accountID == friend.AccountID);
            }
            ChangingTab();
            yield return CommandUtil.Execute(base.Show());
        }

        public void ChangingTab()
        {
            // Stays at the top (1) for rankingIndex up to 7, including the initial -1. Beyond
            // that, each place moves the position down by 0.166; for example, index 10 gives 1 - 3
            // * 0.166 = 0.502.
            rankingsScrollRect.verticalNormalizedPosition = 1 - Mathf.Max(rankingIndex - 7, 0) * .166f;
        }
    }
}
