/*
 * A command that first asks the PlatformProvider for a token using the username and password,
 * checking every frame until its callback has answered. It then sends that token to the session on
 * a separate thread and reads the authentication reply. A failure at either step lands in status,
 * which Status() returns; if the token request fails, the session step is skipped entirely.
 */
using System;
using System.Collections;
using cardinal.login.messages.outgoing;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.platform.authentication;
using solnerex.core.platform.providers;
using solnerex.core.wargServer;
using solnerex.core.wargServer.authentication;

namespace solnerex.platformCore.authentication
{
    /// <summary>
    /// Signs in to the platform for a token, then authenticates the session with that token. The
    /// session exchange runs on a background thread so it does not stall the main thread.
    /// </summary>
    public class AuthenticatePlatform : Command, IFailable
    {
        private readonly WargSession session;
        private readonly string authServer;
        private readonly string username;
        private readonly string password;
        private ErrorInfo status = ErrorInfo.NONE;

        public AuthenticatePlatform(WargSession session, string authServer, string username, string password)
        {
            this.session = session;
            this.authServer = authServer;
            this.username = username;
            this.password = password;
        }

        public ErrorInfo Status() { return status; }

        bool IFailable.Completed { get { return Completed; } }

        protected override IEnumerator execute()
        {
            bool answered = false;
            ApiStatus apiStatus = ApiStatus.UnknownError;
            AuthResponseError refusal = null;
            // The callback may run on a later frame; the answered flag it sets is what ends the
            // wait loop below.
            Finder.FindOrThrow<PlatformProvider>().GetToken(authServer, username, password, (s, e) => { apiStatus = s; refusal = e; answered = true; });
            while (!answered)
            {
                yield return null;
            }
            // A success status with an invalid token also counts as failure. The error code is the
            // refusal's when one came back, else -1.
            if (apiStatus != ApiStatus.Success || !PlatformProvider.Token.IsValid())
            {
                status = new ErrorInfo() { Code = refusal != null ? refusal.Code : -1, Exception = new Exception(refusal != null ? refusal.Text : apiStatus.ToString()) };
                yield break;
            }

            var thread = new System.Threading.Thread(authenticate);
            // The token goes in as the thread argument and is cast back to a string in
            // authenticate.
            thread.Start(PlatformProvider.Token.Token);
            while (thread.IsAlive)
            {
                yield return null;
            }
        }

        private void authenticate(object token)
        {
            try
            {
                session.Write(new AuthenticateHydraAuthToken(username, (string)token));
                session.Authentication = AuthenticationResult.FromMessage(session.Read());
                if (!session.Authentication.Succeeded)
                {
                    // A refusal sets only the code; the reply itself stays in
                    // session.Authentication for the caller to inspect.
                    status = new ErrorInfo() { Code = -1 };
                }
            }
            catch (Exception e)
            {
                // An exception left uncaught on this thread would never reach the command, so it
                // is stored as the status instead.
                status = new ErrorInfo() { Code = -1, Exception = e };
            }
        }
    }
}
