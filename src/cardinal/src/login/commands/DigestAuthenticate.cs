/*
 * Runs digest authentication for the session on a background thread and waits for it frame by
 * frame. The worker stores the authenticator's result, or any exception, in a private State
 * object. After the thread ends, a failure becomes an error status with code -1 and the exception.
 * On success, status is left as initialized, and both Success and Exception read from it.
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
    public class DigestAuthenticate : Command, IFailable
    {
        public ErrorInfo Status() { return status; }
        private ErrorInfo status;

        private readonly WargSession session;
        private readonly IDigestCredentials credentials;

        public DigestAuthenticate(WargSession session, IDigestCredentials credentials)
        {
            this.credentials = credentials;
            this.session = session;
        }

        public bool Success { get { return status.Succeeded; } }
        public Exception Exception { get { return status.Exception; } }

        protected override IEnumerator execute()
        {
            var thread = new System.Threading.Thread(authenticate);
            var state = new State();
            thread.Start(state);

            while (thread.IsAlive)
            {
                yield return null;
            }
            // Checked only after IsAlive turns false, so the worker's writes to State are
            // complete.
            if (!state.Success)
            {
                status = new ErrorInfo() { Code = -1, Exception = state.Exception };
            }
        }

        private void authenticate(object obj)
        {
            var state = (State)obj;
            try
            {

                // Any exception, including one from the authenticator itself, counts as failure
                // and is kept for the caller through Exception.
                state.Success = DigestAuthenticator.Authenticate(session, credentials);
            }
            catch (Exception e)
            {
                state.Success = false;
                state.Exception = e;
            }
        }

        bool IFailable.Completed { get { return Completed; } }

        private class State
        {
            public bool Success;
            public Exception Exception;
        }
    }
}
