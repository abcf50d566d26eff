/*
 * Writes connection events to the Unity log, each only when the matching flag of its configuration
 * is set; a failed connect goes out as a warning carrying just the exception's message.
 */
using System;
using UnityEngine;

namespace solnerex.core.networking.wargServer
{
	/// <summary>
	/// Writes the connection events that its configuration asks for to the log.
	/// </summary>
	public sealed class WargSocketLogger
	{
		public WargSocketLogger(IWargSocketLoggerConfig config)
		{
			// Refusing null here is what lets each method below read Config without a check.
			if (config == null) throw new ArgumentNullException("config");
			Config = config;
		}

		public IWargSocketLoggerConfig Config { get; private set; }

		public void Connecting(string hostname, int port)
		{
			if (Config.LogConnecting) Debug.LogFormat("Connecting to {0}:{1}", hostname, port);
		}

		public void Connected(string hostname, int port)
		{
			if (Config.LogConnected) Debug.LogFormat("Connected to {0}:{1}", hostname, port);
		}

		public void ConnectException(Exception e)
		{
			if (Config.LogConnectException) Debug.LogWarningFormat("Connect failed: {0}", e.Message);
		}

		public void Disconnected(string reason)
		{
			if (Config.LogDisconnected) Debug.LogFormat("Disconnected: {0}", reason);
		}
	}
}
