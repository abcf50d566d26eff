/*
 * Opens a WargSocket to a gateway and negotiates a session over it. It sends RequestSession with
 * the client version, the parameters and an optional queue ticket; on GrantedSession it also asks
 * for the auth types, and their answer goes into the new WargSession. Every outcome is folded into
 * a ConnectionResponse plus an ErrorInfo. The public Connect turns an error into a throw and
 * otherwise returns the session, which is null when the gateway throttled; subclasses call connect
 * directly to see the throttle and to pass a ticket.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using solnerex.core.networking.wargServer;
using solnerex.core.session;

namespace solnerex.core.wargServer.connectors
{
	/// <summary>
	/// Opens a socket to the gateway and asks it for a session: the client's version and
	/// parameters go out, GrantedSession (then the valid auth types) or GatewayThrottled or
	/// GatewayError comes back. Connect blocks; call it off the main thread.
	/// </summary>
	public class GatewayConnector : IWargConnector
	{
		/// <summary>
		/// This constructor derives the parameters from the system info and passes no log
		/// configuration or certificates. The logger is assigned after the chained call because the
		/// protected constructor does not take one.
		/// </summary>
		public GatewayConnector(string hostname, int port, bool useSSL, string clientVersion, SOLNEREXSystemInfo systemInfo, WargSocketLogger logger)
			: this(hostname, port, useSSL, clientVersion, fill(systemInfo), null, null, null)
		{
			this.logger = logger;
		}

		protected GatewayConnector(string hostname, int port, bool useSSL, string clientVersion, IDictionary<string, string> clientParameters,
									WargSocketLogConfiguration logConfiguration, X509Certificate2Collection serverCertificates, X509Certificate2Collection clientCertificates)
		{
			this.hostname = hostname;
			this.port = port;
			this.useSSL = useSSL;
			this.clientVersion = clientVersion;
			this.clientParameters = clientParameters;
			this.logConfiguration = logConfiguration;
			this.serverCertificates = serverCertificates;
			this.clientCertificates = clientCertificates;
		}

		/// <summary>
		/// The granted session, or null when the gateway throttled or refused the connection.
		/// </summary>
		public WargSession Connect()
		{
			ErrorInfo error;
			var response = connect(null, out error);
			// Every error that connect sets carries an exception, so a failure throws here rather
			// than returning null.
			if (error.Failed && error.Exception != null) throw error.Exception;
			return response.Session;
		}

		/// <summary>
		/// ticket: the SessionID of an earlier GatewayThrottled, to keep the place in the queue.
		/// </summary>
		protected ConnectionResponse connect(SessionID ticket, out ErrorInfo error)
		{
			error = ErrorInfo.NONE;
			var response = new ConnectionResponse();
			// The socket is created outside the try so that the catch can close it whichever step
			// failed.
			var socket = new WargSocket(hostname, port, useSSL, logConfiguration, serverCertificates, clientCertificates);
			try
			{
				if (logger != null) logger.Connecting(hostname, port);
				socket.Connect();
				if (logger != null) logger.Connected(hostname, port);

				var request = new Dictionary<string, object>();
				request.Add("clientVersion", clientVersion);
				request.Add("parameters", clientParameters);
				// Only a retry after a throttle carries a ticket; a first attempt passes null and
				// leaves the key out.
				if (ticket != null) request.Add("sessionID", ticket.ToString());
				socket.Write(message("RequestSession", request));

				var reply = socket.Read();
				if (reply is GrantedSession)
				{
					socket.Write(message("RequestAuthType", null));
					var authTypes = socket.Read() as RequestedAuthType;
					if (authTypes == null) throw new InvalidOperationException("Expected RequestedAuthType.");
					// The socket stays open on this path because the session takes it over; a
					// missing list of auth types becomes an empty array.
					response.Session = new WargSession(socket, (GrantedSession)reply, authTypes.ValidAuthTypes ?? new string[0]);
				}
				else
				{
					// Any reply other than a grant ends this socket. A throttle is returned
					// without an error, so callers must check GatewayThrottled themselves.
					socket.Close();
					if (reply is GatewayThrottled) response.GatewayThrottled = (GatewayThrottled)reply;
					else if (reply is GatewayError) error = new ErrorInfo { Code = ErrorInfo.ERROR_GENERIC.Code, Exception = new Exception("Gateway error: " + ((GatewayError)reply).Reason) };
					else error = new ErrorInfo { Code = ErrorInfo.ERROR_GENERIC.Code, Exception = new Exception("Unexpected gateway reply: " + (reply == null ? "none" : reply.GetType().Name)) };
				}
			}
			catch (Exception e)
			{
				socket.Close();
				if (logger != null) logger.ConnectException(e);
				error = new ErrorInfo { Code = ErrorInfo.ERROR_GENERIC.Code, Exception = e };
			}
			return response;
		}

		private static Dictionary<string, object> message(string name, object value)
		{
			var ret = new Dictionary<string, object>();
			ret.Add("name", name);
			ret.Add("value", value);
			return ret;
		}

		/// <summary>
		/// A null systemInfo gives an empty parameter map rather than null.
		/// </summary>
		private static IDictionary<string, string> fill(SOLNEREXSystemInfo systemInfo)
		{
			var ret = new Dictionary<string, string>();
			if (systemInfo != null) systemInfo.FillParameters(ret);
			return ret;
		}


		private readonly string hostname;
		private readonly int port;
		private readonly bool useSSL;
		private readonly string clientVersion;
		private readonly IDictionary<string, string> clientParameters;
		private readonly WargSocketLogConfiguration logConfiguration;
		private readonly X509Certificate2Collection serverCertificates;
		private readonly X509Certificate2Collection clientCertificates;
		private WargSocketLogger logger;
	}
}
