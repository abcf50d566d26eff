/*
 * Wraps a RegistrationRewarded message as a data component so it can be carried inside a
 * DataComposition. The reward is set once in the constructor and never replaced.
 */
using solnerex.core.commands;
using solnerex.core.data.composition;
using cardinal.src.account.messages.incoming;
using cardinal.src.login.messages.outgoing;
using cardinal.src.localization;
using solnerex.core.account;
using solnerex.core.session;
using cardinal.src.ui.commands;

namespace cardinal.src.login.anonymous
{
    public class RegistrationRewardData: DataComponent
    {
        public readonly RegistrationRewarded reward;

        public RegistrationRewardData(RegistrationRewarded reward)
        {
            this.reward = reward;
        }
    }
}
