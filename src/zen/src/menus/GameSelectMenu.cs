/*
 * Main game-select menu. It shows the title while open and offers offline, online and continue
 * paths. It also keeps a badge counting the reconnectable games where it is the player's turn.
 */
using solnerex.core;
using solnerex.core.commands;
using System;
using System.Collections;
using UnityEngine;
using zen.src.matchMaking.commands;
using UnityEngine.UI;
using System.Linq;
using zen.src.menus;

namespace zen.src.menus
{
    class GameSelectMenu : DefaultDialogRenderer
    {
        [SerializeField] private GameObject ContinueCountBacker = null;
        [SerializeField] private Text ContinueCount = null;
        bool firstTime = true;
        public override IEnumerator Show()
        {
            Finder.FindOrThrow<TitleHider>().Show();
            // The base show runs to its end before the expansion-tutorial check, so any prompt
            // comes after the menu is up.
            yield return CommandUtil.Execute(base.Show());
            Finder.FindOrThrow<PromptForExpansionTutorial>().StandardGamesCheck();
        }

        public override void Hide()
        {
            Finder.FindOrThrow<TitleHider>().Hide();
            base.Hide();
        }

        public IEnumerator GetReconnectableGames()
        {
            // Only games flagged myTurn count. For example, three reconnectable games with one on
            // the player's turn give a badge of 1.
            yield return new GetReconnectableGames().ThenMaybe(reconnectableGames => { SetContinueCount(reconnectableGames.Games.Count(a => a.myTurn)); });
        }

        public void SetContinueCount(int count)
        {
            // The badge is optional: with either reference unset, nothing changes.
            if (ContinueCountBacker != null && ContinueCount != null)
            {
                // A count of 0 hides the badge; any other count shows it with the number.
                ContinueCountBacker.SetActive(count != 0);
                ContinueCount.text = count.ToString();
            }
        }

        public void PlayOfflineGame()
        {
            Goto<SoloGameOpponentSelectMenu>();
        }

        public void PlayOnlineGame()
        {
            Goto<OnlineGameSelect>();
        }

        public void ContinueGame()
        {
            // Continuing a game needs a login first, and the continue menu opens after it.
            Goto<LoginForm>().ThenContinueTo<ContinueGameMenu>();
        }
    }
}
