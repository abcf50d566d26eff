/*
 * Writes the choice to the session and waits for either reply message, then turns the response
 * result into the ErrorInfo that Status returns through IFailable.
 */
using System.Collections;
using cardinal.src.campaign.messages.incoming;
using cardinal.src.campaign.messages.outgoing;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.session;
using solnerex.core.session.commands;

namespace cardinal.src.match.commands.rewards
{
    /// <summary>
    /// Sends the story choice the player committed and waits until the server accepts it, refuses
    /// it, or the session disconnects.
    /// </summary>
    public class SendCampaignChoiceMoment : Command, IFailable
    {
        readonly CampaignChoice choice;

        /// <summary>
        /// Holds no result until execute has finished, so read it only after Completed is true.
        /// </summary>
        private ErrorInfo status;

        public SendCampaignChoiceMoment(CampaignChoice choice)
        {
            this.choice = choice;
        }

        public ErrorInfo Status()
        {
            return status;
        }

        protected override IEnumerator execute()
        {
            var write = new WriteToSessionAndAwaitResponse<CampaignChoiceSucceeded, CampaignChoiceInvalid>(Finder.FindOrThrow<SessionProvider>(), choice);
            yield return write;
            // Success maps to NONE, Failure to ERROR_GENERIC, and any other result, such as a
            // disconnect, to DISCONNECTED.
            if (write.ResponseResult == SessionResponseResult.Success)
                status = ErrorInfo.NONE;
            else if (write.ResponseResult == SessionResponseResult.Failure)
                status = ErrorInfo.ERROR_GENERIC;
            else
                status = ErrorInfo.DISCONNECTED;
        }

        /// <summary>
        /// Exposes the command's own Completed as the IFailable member.
        /// </summary>
        bool IFailable.Completed
        {
            get { return Completed; }
        }
    }
}
