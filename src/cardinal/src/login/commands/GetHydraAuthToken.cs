/*
 * Asks the server, over an already open session, to start "Hydra" authentication and reads back
 * one reply. execute runs this exchange on a worker thread and yields until that thread ends.
 * Success, HydraToken and Error are written from the worker thread, so they are only settled once
 * the command has finished. A reply of the expected type sets Success and HydraToken. Any other
 * reply, or any exception, leaves Success false and sets Error instead.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using cardinal.login.messages.incoming;
using cardinal.src.login;
using cardinal.src.login.authentication;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.wargServer;
using solnerex.core.wargServer.authentication;
using solnerex.core.wargServer.authentication.digest;
using solnerex.core.wargServer.connectors;
using UnityEngine;
using cardinal.login.messages.outgoing;
using solnerex.core.wargServer.messages;

namespace cardinal.src.login.commands
{
    public class GetHydraAuthToken : Command
    {
        private readonly WargSession session;

        public GetHydraAuthToken(WargSession session)
        {
            this.session = session;
        }

        public bool Success { get; private set; }
        public RequestedHydraAuthToken HydraToken { get; private set; }
        public ErrorInfo Error { get; private set; }

        protected override IEnumerator execute()
        {
            // The blocking server write and read run off the main thread; the coroutine polls
            // until the thread ends.
            var thread = new System.Threading.Thread(getAuthTokenRequest);
            thread.Start();

            while (thread.IsAlive)
            {
                yield return null;
            }
        }

        private void getAuthTokenRequest()
        {
            try
            {
                // The write must come before the read. The next message read is taken as the
                // answer to this request, with no check on it other than its type.
                session.Write(Outgoing.StartAuthentication("Hydra"));
                var response = session.Read();
                // Any other reply type counts as failure with error 1400010, the same code used
                // for exceptions.
                if (response is RequestedHydraAuthToken)
                {
                    Success = true;
                    HydraToken = (RequestedHydraAuthToken)response;
                }
                else
                {
                    Error = (ErrorInfo)1400010;
                    Debug.LogError("Unexpected response: " + response);
                }
            }
            catch (Exception e)
            {
                // Unlike the unexpected-reply case, the exception is kept on the ErrorInfo
                // together with the code.
                Error = new ErrorInfo() { Code = 1400010, Exception = e };
                Debug.LogError("Caught exception trying to get AuthTokenRequest: " + e);
            }
        }
    }
}
