/*
 * Creates a new platform account by posting a flat JSON map of full name, credentials, screen name
 * and language, then waits for the POST command to finish and keeps it as Response. Status reads
 * Response, so it is only meaningful after execution has run.
 */
using System.Collections;
using System.Collections.Generic;
using solnerex.core.commands;
using solnerex.core.networking.commands;
using static TextLocalization;

namespace solnerex.core.account.registration {

    /// <summary>
    /// Registers a new account on the current platform.
    /// </summary>
    public class RegisterNewPlatformAccount : Command, IRegistrationCommand, IFailable {

        /// <summary>
        /// Endpoint of the API that registers a new account.
        /// </summary>
        private const string END_POINT = "{0}/account/v1/{1}/create";

        private readonly RegistrationRequest request;
        protected readonly Locale LanguageCode;

        public RegisterNewPlatformAccount(RegistrationRequest request, Locale languageCode){
            this.request = request;
            this.LanguageCode = languageCode;
        }

        public IWWWRequestCommand Response { get; private set; }

        protected override IEnumerator execute(){
            // Keys are sent exactly as written, including their mixed capitalisation.
            var paramsDict = new Dictionary<string, string>{
                           {"FullName", request.Fullname},
                           {"username", request.Username},
                           {"password", request.Password},
                           {"ScreenName", request.ScreenName},
                           {"Language", getLanguageCodeForLocale(LanguageCode)}
                             
            };

            // For platform URL X and client C this gives "X/account/v1/C/create".
            string url = string.Format(END_POINT, request.PlatformUrl, request.Client);

            var submitCmd = new SubmitWWWPostingJSON(url, paramsDict);

            CommandUtil.Execute(submitCmd);

            while (!submitCmd.Completed) {
                yield return null;
            }

            Response = submitCmd;
        }

        private static string getLanguageCodeForLocale(Locale languageCode) {
            // Sends the member's identifier text rather than its number; a value with no named
            // member gives null.
            return System.Enum.GetName(typeof(Locale), languageCode);
        }

        public ErrorInfo Status(){
            // A failed request yields an ErrorInfo converted from its response code; a successful
            // one yields NONE.
            return Response.Success == false ? (ErrorInfo)Response.ResponseCode : ErrorInfo.NONE;
        }
    }
}
