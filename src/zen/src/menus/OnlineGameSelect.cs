/*
 * Menu for picking an online match type. Once the base Show has finished, it may push a tutorial
 * prompt on top. Friend and ranked matches go through LoginForm first, while pass-and-play goes
 * straight to the name dialog.
 */
using System.Collections;
using solnerex.core.commands;
using UnityEngine;
using zen.src.match.monobehaviours.renderers.dialogs;
using zen.src.menus.friendList;

namespace zen.src.menus
{
    public class OnlineGameSelect : DialogRenderer
    {
        public override IEnumerator Show()
        {
            yield return CommandUtil.Execute(base.Show());

            // Push is used rather than Goto, so the prompt is stacked over this menu instead of
            // replacing it.
            if(PromptForTutorialMenu.ShouldPrompt()) {
                this.Push<PromptForTutorialMenu>();
            }

            yield break;
        }

        public void PlayFriendMatch()
        {
            this.Goto<LoginForm>().ThenContinueTo<FriendGameMenu>();
        }

        public void PlayRankedMatch()
        {
            this.Goto<LoginForm>().ThenContinueTo<RankedGameSelect>();
        }

        public void PlayPassAndPlayMatch()
        {
            this.Goto<PassAndPlayNameDialog>();
        }
    }
}
