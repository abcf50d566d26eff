/*
 * Back button on the match playmat. It leaves an online turn-based game by cancelling the current
 * turn on the session and fading back to the menus scene, where the continue-games menu is shown.
 * It hides itself in offline matches.
 */
using UnityEngine;
using UnityEngine.UI;
using zen.src.menus;
using zen.match;
using cardinal;
using zen.src.matchMaking.messages;
using zen.src.match;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.session;
using zen.src.preferences;


namespace zen.src.match.monobehaviours.renderers.dialogs
{
    public class PlaymatBackButton : MonoBehaviour {
        [SerializeField]
        private GameObject hint = null;

        private bool goingBack = false;

        public void Start()
        {
            var model = Finder.FindOrThrow<MatchModel>();
            if (model.IsOfflineMatch)
            {
                gameObject.SetActive(false);
            }
        }
        
        public void SetButtonActive(bool interactable)
        {
            GetComponent<Button>().interactable = interactable;
        }

        public void Back()
        {
            if (!goingBack)
            {
                // Set before anything else and never cleared here, so repeated taps cannot send a
                // second cancel or start a second transition.
                goingBack = true;
                var sessionProvider = Finder.FindOrThrow<SessionProvider>();
                Finder.FindOrThrow<ZenHinter>().disableHints = true;
                sessionProvider.Write(new CancelPBMTurn(Finder.FindOrThrow<SimpleGameMessageQueue>().GameID));
                // Each step runs after the previous one finishes: fade out, load the menus, show
                // the menu, hold black, then fade in.
                CommandUtil.Execute(
                    HydraCameraFade.GetFadeToBlack()
                        .Then(new ChangeScene(SceneName.Menus))
                        .Then(() => CommandUtil.Execute(Finder.FindOrThrow<ContinueGameMenu>().Show()))
                        .Then(() => HydraCameraFade.JumpToBlack())
                        .Then(HydraCameraFade.GetFadeFromBlack()));
            }
        }
    }
}
