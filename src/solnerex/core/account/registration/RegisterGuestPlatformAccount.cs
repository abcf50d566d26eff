/*
 * Registers a guest account through the platform's HTTP API. It builds a GuestInformation body
 * from the device ID, the request's credentials and the supplementary info of the current
 * session's successful authentication, runs a JSON POST command and polls until it completes. On
 * success the reply is parsed into Result and kept as raw text in ResultString; otherwise both
 * stay null and only Response shows the outcome.
 */
using System.Collections;
using solnerex.core.commands;
using solnerex.core.networking.commands;
using solnerex.core.wargServer;
using solnerex.core.device;
using solnerex.core.session;

namespace solnerex.core.account.registration {

    /// <summary>
    /// Registers a guest account on current platform.
    /// </summary>
    public class RegisterGuestPlatformAccount : Command, IRegistrationCommand {

        /// <summary>
        /// The address of the API endpoint on the platform site.
        /// </summary>
        private const string END_POINT = "{0}/account/v1/{1}/registerGuestAccount";

        private readonly RegistrationRequest request;

        public RegisterGuestPlatformAccount(RegistrationRequest request){
            this.request = request;
        }

        public GuestAccountInfo Result { get; private set; }

        public string ResultString { get; private set; }

        public IWWWRequestCommand Response { get; private set; }

        protected override IEnumerator execute(){
            // Needs an authenticated session, since the token below is read from its success
            // message.
            AsyncWargSession session = Finder.FindOrThrow<SessionProvider>().Session;

            var guestInfo = new GuestInformation {
				UniqueID = DeviceUniqueIdentifier.ID,
				Data = new GuestInformation.AccountData{
					Username = request.Username,
					Password = request.Password,
					ScreenName = request.ScreenName
                },
				GuestAccountToken = session.Authentication.Success.SupplementaryInfo
            };

            // For platform URL X and client C this gives "X/account/v1/C/registerGuestAccount".
            string url = string.Format(END_POINT, request.PlatformUrl, request.Client);

            var submitCmd = new SubmitWWWPostingJSON(url, guestInfo);

            CommandUtil.Execute(submitCmd);

            // Yields one frame at a time while the separately started submit command runs.
            while (!submitCmd.Completed) {
                yield return null;
            }

            Response = submitCmd;

            if (Response.Success) {
                Result = JSON.Deserialize<GuestAccountInfo>(submitCmd.ResponseContent);
                ResultString = submitCmd.ResponseContent;
            }
        }
    }
}
