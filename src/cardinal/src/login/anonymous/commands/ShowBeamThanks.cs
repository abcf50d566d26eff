/*
 * Logs the reward analytics event, then shows the "AnonLogin_Thanks" dialog with the reward
 * wrapped in RegistrationRewardData. WaitForBeamThanks passes null here when the pack tutorial
 * preference is set.
 */
using solnerex.core;

using cardinal.src.analytics;
using cardinal.src.dialogs;
using cardinal.src.prefabs;
using cardinal.src.account.messages.incoming;
using solnerex.core.data.composition;

namespace cardinal.src.login.anonymous.commands
{
    public class ShowBeamThanks : solnerex.core.commands.Command
    {
        private RegistrationRewarded reward;
        
        public ShowBeamThanks(RegistrationRewarded reward)
        {
            this.reward = reward;
        }

        protected override System.Collections.IEnumerator execute()
        {
            CardinalAnalytics.CustomEvent("Registration_3_Pack_Reward");

            IDialog prefab = solnerex.core.Finder.FindOrThrow<CommonDialogs>().GetDialog("AnonLogin_Thanks");
            // The command finishes only when the dialog does.
            yield return new cardinal.src.ui.commands.ShowDialog(prefab, new DataComposition(new RegistrationRewardData(reward)));
        }
    }
}
