/*
 * Lists the player's reconnectable games. Show clears the list, fetches games through
 * GetReconnectableGames and sorts them with CompareEntries. It then reports to GameSelectMenu how
 * many games are waiting on the player, and builds one ContinueGameMenuItem per game or shows the
 * no-games notice. ReconnectTo starts one reconnect at a time to the chosen game.
 */
using UnityEngine;
using System.Collections;
using solnerex.core.commands;
using zen.src.matchMaking.commands;
using UnityEngine.UI;
using solnerex.core.account;
using solnerex.core;
using cardinal;
using System.Linq;
using solnerex;
using solnerex.core.match;
using solnerex.core.ids;
using hydra;
using zen.src.preferences;
using System;

namespace zen.src.menus
{
	public class ContinueGameMenu : DialogRenderer
	{
        [SerializeField]
        private Transform gameEntryList = null;
        
        [SerializeField]
        private ContinueGameMenuItem gameEntryPrefab = null;

        [SerializeField]
        private ScrollRect scrollRect = null;

        [SerializeField]
        private GameObject noActiveGames = null;


        private bool reconnecting = false;

        /// <summary>
        /// Puts games waiting on the player first, then games with a current turn player before
        /// those without one. Among the player's own turns, longer waits come first (30 minutes
        /// before 5); among the rest, shorter waits come first (5 before 30).
        /// </summary>
        private int CompareEntries(ReconnectData a, ReconnectData b)
        {
            if (a.myTurn && !b.myTurn)
                return -1;
            else if (!a.myTurn && b.myTurn)
                return 1;

            if (a.currentTurnPlayer == null && b.currentTurnPlayer != null)
                return 1;

            if (a.currentTurnPlayer != null && b.currentTurnPlayer == null)
                return -1;

            if (a.myTurn && b.myTurn)
                return b.minutesSinceLastPlay.CompareTo(a.minutesSinceLastPlay);

            else
                return -b.minutesSinceLastPlay.CompareTo(a.minutesSinceLastPlay);
        }

        public override IEnumerator Show()
        {
            // Hidden before the fetch so the notice from an earlier Show is not visible while the
            // new list loads.
            noActiveGames.SetActive(false);
            yield return base.Show();

            if (PromptForTutorialMenu.ShouldPrompt()) {
                Push<PromptForTutorialMenu>();
            }

            // Old entries are removed before the fetch so a repeated Show does not duplicate rows.
            GameObjectUtil.DestroyAllChildren(gameEntryList);
            var getReconnects = CommandUtil.Execute(new GetReconnectableGames().Then(response =>
            {
                var responseGames = response.Games.ToList();
                responseGames.Sort(CompareEntries);

                Finder.FindOrThrow<GameSelectMenu>().SetContinueCount(responseGames.Count(a => a.myTurn));

                noActiveGames.SetActive(responseGames.Count == 0);

                foreach (var response_game in responseGames)
                {
                    var newEntry = Instantiate<ContinueGameMenuItem>(gameEntryPrefab).GetComponent<ContinueGameMenuItem>();
                    newEntry.transform.SetParent(gameEntryList);
                    newEntry.Configure(response_game);

                    // The expansion prompt check runs once for each expansion game in the list.
                    if (response_game.isExpansion)
                    {
                        Finder.FindOrThrow<PromptForExpansionTutorial>().CheckForExpansionPrompt();
                    }
                }
            }));

            // The scroll position is reset only after the fetch command has finished and its
            // entries have been added.
            yield return getReconnects;     
            scrollRect.horizontalNormalizedPosition = 0;
        }
        public void GoToOnlineGameSelect()
        {
            Goto<OnlineGameSelect>(true);
        }

        /// <summary>
        /// The reconnecting flag blocks repeated taps from starting several reconnects. It is
        /// cleared when the attempt fails or times out, so a later tap can try again.
        /// </summary>
        public void ReconnectTo(GameID gameID)
        {
            if (!reconnecting)
            {
                reconnecting = true;
                // The attempt is interrupted after 10 seconds and runs under a blocking spinner.
                // On error it pushes an ErrorDialog that carries the error code.
                CommandUtil.Execute
                    (new PlayPBMTurnCommand(gameID)
                    .InterruptAfter(10f)
                    .OrElse(error => { reconnecting = false; Push<ErrorDialog>().WithMessage("Couldn't connect to game. Error: " + error.Code); })
                    .WithSpinner(ZenSpinner.Type.Blocking));
            }
        }
	}
}
