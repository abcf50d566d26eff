using System.Collections;
using cardinal.src.campaign.messages.incoming;
using cardinal.src.campaign.messages.outgoing;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.session;

namespace cardinal.src.match.commands.rewards
{
    /// <summary>
    /// Sends the story choice the player committed and waits until the server accepts it, refuses
    /// it, or the session disconnects.
    /// </summary>
    public class SendCampaignChoiceMoment : Command, IFailable
    {
        readonly CampaignChoice choice;

        private ErrorInfo status;
        private bool waiting;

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
            status = ErrorInfo.NONE;
            var session = Finder.FindOrThrow<SessionProvider>();

            session.AddListener<SessionProvider.Disconnected>(handleDisconnect);
            session.AddListener<CampaignChoiceSucceeded>(handleSucceeded);
            session.AddListener<CampaignChoiceInvalid>(handleInvalid);

            waiting = true;
            session.Write(choice);
            while (waiting)
                yield return null;

            session.RemoveListener<SessionProvider.Disconnected>(handleDisconnect);
            session.RemoveListener<CampaignChoiceSucceeded>(handleSucceeded);
            session.RemoveListener<CampaignChoiceInvalid>(handleInvalid);
        }

        void handleDisconnect()
        {
            status = ErrorInfo.DISCONNECTED;
            waiting = false;
        }

        void handleSucceeded(CampaignChoiceSucceeded evt)
        {
            waiting = false;
        }

        void handleInvalid(CampaignChoiceInvalid evt)
        {
            status = ErrorInfo.ERROR_GENERIC;
            waiting = false;
        }

        bool IFailable.Completed
        {
            get { return Completed; }
        }
    }
}
