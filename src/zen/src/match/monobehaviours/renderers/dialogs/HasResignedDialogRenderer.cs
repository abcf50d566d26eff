/*
 * Shows the opponent's resignation with names and rating change, and leads back to the menus
 * scene. EloChanges writes the name into both the ranked and the unranked label, then writes the
 * rating delta and the new score. GoToMenus chains a scene change, a time scale reset, the menu
 * that matches the match type, and a fade from black.
 */
using System.Collections;
using cardinal;
using solnerex.core;
using solnerex.core.commands;
using hydra.enums;
using UnityEngine;
using UnityEngine.UI;
using zen.src.menus;


namespace zen.src.match.monobehaviours.renderers.dialogs
{
    class HasResignedDialogRenderer : DialogRenderer
    {
        [SerializeField] private Text username = null, unrankedname = null;
        [SerializeField] private Text EloChange = null, NewEloScore = null;
        
        
        public void EloChanges(string name, int eloChange, int newEloScore)
        {
            username.text = name;
            unrankedname.text = name;
            EloChange.text = eloChange.ToString() ?? "-";
            NewEloScore.text = newEloScore.ToString() ?? "-";
        }


        public override IEnumerator Show()
        {
            yield return CommandUtil.Execute(base.Show());
            
            (animator.gameObject).SetActive(true);
        }

        public void GoToMenus()
        {
            var matchMode = Finder.FindOrThrow<MatchModel>().MatchType;

            IEnumerator chain = new ChangeScene(SceneName.Menus).Then(() => Time.timeScale = 1);
            
            // Friend and offline matches open the continue-game menu. Every other match type opens
            // game select and then asks it for reconnectable games.
            if (matchMode == MatchType.Friend || matchMode == MatchType.Offline)
            {
                chain = chain.Then(() =>  CommandUtil.Execute(Finder.FindOrThrow<ContinueGameMenu>().Show()));
            }
            else
            {
                chain = chain
                    .Then(() => CommandUtil.Execute(Finder.FindOrThrow<GameSelectMenu>().Show()))
                    .Then(() => CommandUtil.Execute(Finder.FindOrThrow<GameSelectMenu>().GetReconnectableGames()));
            }
            
            // The jump to black comes after the menu steps in the chain, and the fade from black
            // follows it.
            CommandUtil.Execute(chain.Then(() => HydraCameraFade.JumpToBlack())
                    .Then(HydraCameraFade.GetFadeFromBlack()));
        }
    }
}
