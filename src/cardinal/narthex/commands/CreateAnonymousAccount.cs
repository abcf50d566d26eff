/*
 * Registers an anonymous account for a device ID over a session and records the outcome as an
 * ErrorInfo, read through Status after the command runs. It sends one registration message and
 * waits for the reply. Each response type then maps to a status. Success stores the authentication
 * on the session, while HTTP errors, authentication failures and server errors each go through
 * their own error-code helper.
 */
using cardinal.login.messages.incoming;
using cardinal.login.messages.outgoing;
using cardinal.src.foyer.commands;
using cardinal.src.login.authentication;
using solnerex.core;
using solnerex.core.account.messages;
using solnerex.core.commands;
using solnerex.core.wargServer;
using solnerex.core.wargServer.authentication;
using System;
using System.Collections;
using cardinal.src.analytics;
using cardinal.src.ui.commands;

namespace cardinal.narthex.commands
{
    public class CreateAnonymousAccount : Command, IFailable
    {
        readonly WargSession session;
        readonly string deviceID;
        ErrorInfo status;
        public bool CredentialsFailed;

        public CreateAnonymousAccount(WargSession session, string deviceID)
        {
            this.session = session;
            this.deviceID = deviceID;
        }

        public ErrorInfo Status()
        {
            return status;
        }

        protected override IEnumerator execute()
        {
            var message = new AnonymousAccountRegistration(deviceID);

            var auth = new WriteAndRead(session, message);
            // A transport failure is handled before the reply is inspected, so Response is
            // examined only when the exchange itself completed.
            yield return auth.Execute();
            
            var stat = auth.Status();
            if (stat.Failed)
            {
                status = new ErrorInfo {Code = 4300010, Exception = auth.Status().Exception};
                yield break;
            }
            
            if (auth.Response is AuthenticationSuccessful)
            {
                status = ErrorInfo.NONE;
                // Only this branch replaces the session's Authentication; every failure path
                // leaves it untouched.
                session.Authentication = new AuthenticationResult((AuthenticationSuccessful) auth.Response);
            }
            else if (auth.Response is BeamError)
            {
                var error = (BeamError) auth.Response;
                status = (ErrorInfo)AuthenticationErrorCodes.Get_ANON_AUTH_HTTP_ERROR(error.HttpStatus);
            }
            else if (auth.Response is AuthenticationFailed)
            {
                var response = (AuthenticationFailed) auth.Response;
                status = (ErrorInfo)AuthenticationErrorCodes.Get_ANON_AUTH_FAILED(response);
            }
            else if (auth.Response is AuthenticationError)
            {
                var response = (AuthenticationError) auth.Response;
                status = (ErrorInfo)AuthenticationErrorCodes.Get_ANON_AUTH_SERVER_ERROR(response);
            }
            else
            {
                // Any response type not listed above falls through to this generic code.
                status = (ErrorInfo)4300020;
            }
        }
    }
}
