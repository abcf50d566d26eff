/*
 * Sends a Beam token authentication over the session on a background thread and polls each frame
 * until that thread ends. The worker writes one authentication message, reads one reply into
 * session.Authentication, and records success or the thrown exception in a shared Status object.
 * Once the thread is no longer alive, the coroutine copies those values into Success and
 * Exception.
 */
using System;
using System.Collections;
using System.Threading;
using cardinal.login.authentication;
using cardinal.login.messages.incoming;
using cardinal.login.messages.outgoing;
using cardinal.src.login;
using solnerex.core.commands;
using solnerex.core.wargServer;
using solnerex.core.wargServer.authentication;
using solnerex.core.wargServer.connectors;

namespace cardinal.src.login.commands
{
    public class AuthenticateBeamToken : Command
    {
        private readonly WargSession session;
        private readonly ICredentials credentials;
        private readonly string deviceID;

        public AuthenticateBeamToken(WargSession session, ICredentials credentials, string deviceID)
        {
            this.session = session;
            this.credentials = credentials;
            this.deviceID = deviceID;
        }

        public bool Success { get; private set; }
        public Exception Exception { get; private set; }

        protected override IEnumerator execute()
        {
            var thread = new System.Threading.Thread(authenticate);
            var state = new Status();

            thread.Start(state);

            while (thread.IsAlive)
            {
                yield return null;
            }

            Success = state.Success;
            Exception = state.Exception;
        }

        private void authenticate(object obj)
        {
            var state = (Status)obj;
            try
            {
                // Command-line token credentials send the token with the device ID. Any other type
                // is cast to access-token credentials, and an invalid cast is caught below as a
                // failure.
                if(credentials is BeamCLTokenCredentials)
                {
                    session.Write(new AuthenticateHydraGameToken((credentials as BeamCLTokenCredentials).Token, deviceID));
                }
                else
                {
                    var beamCredentials = (BeamAccessTokenCredentials)credentials;
                    session.Write(new AuthenticateHydraAuthToken(beamCredentials.Username, beamCredentials.Token));
                }
                
                session.Authentication = AuthenticationResult.FromMessage(session.Read());
                state.Success = session.Authentication.Succeeded;
            }
            catch (Exception e)
            {
                state.Success = false;
                state.Exception = e;
            }
        }

        /// <summary>
        /// Written only by the worker thread and read only after that thread stops, so the two
        /// sides never use it at the same time.
        /// </summary>
        private class Status
        {
            public bool Success;
            public Exception Exception;
        }
    }
}
