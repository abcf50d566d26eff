/*
 * Runs the gateway connect on a worker thread and makes its outcome available through the public
 * fields and Status(). execute starts the thread with a fresh State object, then keeps yielding
 * while the thread is alive. Once the thread has ended, execute copies the State values into
 * Session, status and Throttle. The State object is the only data the two threads share: the
 * worker writes it, and the coroutine reads it only after IsAlive turns false.
 */
using System;
using System.Collections;
using System.Threading;
using cardinal.src.login;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.session;
using solnerex.core.wargServer;
using solnerex.core.wargServer.connectors;

namespace cardinal.src.login.commands
{
    /// <summary>
    /// Connects to the gateway on a background thread; Session, Status and Throttle are set only
    /// once the thread has ended.
    /// </summary>
    public class Connect : Command, IFailable
    {
        public ErrorInfo Status() { return status; }
        private ErrorInfo status = ErrorInfo.NONE;

        private readonly ThrottledGatewayConnector connector;
        private readonly SessionID LQToken;
        public WargSession Session;
        public GatewayThrottled Throttle;

        public Connect(ThrottledGatewayConnector connector) : this(connector, null)
        {
        }

        public Connect(ThrottledGatewayConnector connector, SessionID LQToken)
        {
            this.connector = connector;
            this.LQToken = LQToken;
        }

        protected override IEnumerator execute()
        {
            var thread = new System.Threading.Thread(connect);
            var state = new State();
            thread.Start(state);

            // Each loop pass yields null and does no work, so the enumerator returns control to
            // its caller until the thread ends.
            while (thread.IsAlive)
            {
                yield return null;
            }

            Session = state.Session;
            status = state.Error;
            Throttle = state.Throttle;
        }

        private void connect(object obj)
        {
            var state = (State)obj;
            try
            {
                // Without a session ID a plain connect is made; otherwise the connect is made with
                // that ID.
                ConnectionResponse response = LQToken == null ? connector.Connect(out state.Error) : connector.Connect(LQToken, out state.Error);
                state.Session = response.Session;
                state.Throttle = response.GatewayThrottled;
                state.Success = state.Session != null;
            }
            catch (Exception e)
            {
                // Any exception from the connector is stored as the error. Session and Throttle
                // stay null if the throw came before they were assigned.
                state.Success = false;
                state.Error = e;
            }
        }

        /// <summary>
        /// The IFailable Completed member is answered from the Completed of the Command base.
        /// </summary>
        bool IFailable.Completed { get { return Completed; } }

        private class State
        {
            public bool Success;
            public WargSession Session;
            public GatewayThrottled Throttle;
            public ErrorInfo Error = ErrorInfo.NONE;
        }
    }
}
