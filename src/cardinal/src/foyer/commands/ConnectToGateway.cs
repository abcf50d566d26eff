/*
 * Opens a new gateway connection after logging out of any current session. It builds a dictionary
 * of client parameters from system info, country, device ID, screen size and layout. It then makes
 * a throttled connector, using embedded certificates only for SSL, and runs Connect. Afterwards
 * the result is exposed through Status, Session on success, and Throttle when the gateway reported
 * one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using cardinal.preferences;
using cardinal.src.login;
using cardinal.src.login.commands;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.networking.wargServer;
using solnerex.core.platform;
using solnerex.core.session;
using solnerex.core.wargServer;
using solnerex.core.wargServer.connectors;

using UnityEngine;

namespace cardinal.src.foyer.commands {
    public class ConnectToGateway : Command, solnerex.core.commands.IFailable {
        /// <summary>
        /// Set only when Connect reports a throttle, and kept even when the connection fails.
        /// </summary>
        public GatewayThrottled Throttle { get; private set; }
        /// <summary>
        /// Null after a failed connection.
        /// </summary>
        public WargSession Session { get; private set; }

        private readonly string hostname;
        private readonly int port;
        private readonly bool useSSL;
        private readonly SessionID LQToken;
        private readonly string country;
        private readonly string deviceID;
        /// <summary>
        /// NONE until execute has run Connect.
        /// </summary>
        private ErrorInfo status = ErrorInfo.NONE;

        public ConnectToGateway(string hostname, int port, bool useSSL, string country, string deviceID, SessionID LQToken) {
            this.hostname = hostname;
            this.port = port;
            this.useSSL = useSSL;
            this.country = country;
            this.deviceID = deviceID;
            this.LQToken = LQToken;
        }
        
        public ErrorInfo Status() {
            return status;
        }

        protected override IEnumerator execute() {
			var sessionProvider = solnerex.core.Finder.FindOrThrow<SessionProvider>();
			// Logs out first so the previous session ends before the new one is made.
			sessionProvider.Logout();

			var logger = new solnerex.core.wargServer.WargSocketLogConfiguration(Prefs.NetworkLogging.Get(), solnerex.core.wargServer.LogType.None);
            UnityEngine.Debug.Log("Connecting to hostname: "+hostname);
			var clientParams = new Dictionary<string, string>();
			// System info fills the dictionary first, so the keys set afterwards replace any of
			// the same name.
			new SOLNEREXSystemInfo().FillParameters(clientParams);
            clientParams["Country"] = country;
            clientParams["DeviceID"] = deviceID;

            if (Application.isMobilePlatform) {
                clientParams["Screen.Width"] = Screen.width.ToString();
                clientParams["Screen.Height"] = Screen.height.ToString();

                float screenDpi = Screen.dpi;
                // On mobile a DPI of zero is sent as -1: Screen.dpi 0 gives "-1", and 326 gives
                // "326". The desktop branch sends the raw value, zero included.
                clientParams["Screen.Dpi"] = (!Mathf.Approximately(screenDpi, 0) ? screenDpi : -1f).ToString();
                clientParams["Screen.DiagonalInches"] = PlatformUtil.GetDiagonalScreenSize().ToString();
            } else {
                clientParams["Screen.Width"] = Screen.width.ToString();
                clientParams["Screen.Height"] = Screen.height.ToString();
                clientParams["Screen.Dpi"] = Screen.dpi.ToString();
                clientParams["Screen.DiagonalInches"] = PlatformUtil.GetDiagonalScreenSize().ToString();

                CommandLineArgs args = Finder.FindOrThrow<CommandLineArgs>();
                // The launcher entry is added only on desktop, and only when the command line
                // carries a token.
                if (args.CommandLineContainsToken) {
                    clientParams["Launcher"] = "TALDENO";
                }
            }

            if (PlatformUtil.CurrentPlatform == cardinal.src.platform.CardinalPlatformUtil.PHONE) {
                clientParams["Layout"] = "Phone";
            } else {
                clientParams["Layout"] = "Default";
            }

			// The embedded certificates are read only for an SSL connection.
			var connector = new ThrottledGatewayConnector(hostname, port, useSSL, "1.66.1.3311",
					clientParams, logger, useSSL ? getServerCerts() : null, useSSL ? getClientCerts() : null);
			// The LQToken is handed to Connect together with the connector.
			var connect = new Connect(connector, LQToken);
			foreach (var step in connect) {
				yield return step;
			}
			if (connect.Throttle != null) {
			    Throttle = connect.Throttle;
			}
			// The status is copied from Connect whether or not it succeeded.
			status = connect.Status();
		    if (status.Succeeded) {
		        Session = connect.Session;
		    } else {
		        Session = null;
		    }
		}


		private X509Certificate2Collection getServerCerts() {
			// The server collection holds the single certificate stored in the embedded resource.
			return new X509Certificate2Collection(new [] { loadCertificate("cardinal.Resources.hydra") });
		}

		private X509Certificate2Collection getClientCerts() {
			// The client certificate is loaded with a password, since it may contain a private
			// key.
			return new X509Certificate2Collection(new [] { loadCertificate("cardinal.Resources.hydra2", "CLIENT_CERTIFICATE_PASSWORD") });
		}

		private X509Certificate2 loadCertificate(String resourceName, string password = null) {
			// The resource is read from this class's own assembly; if it is missing, an exception
			// is thrown.
			Stream resource = Assembly.GetAssembly(GetType()).GetManifestResourceStream(resourceName);

			if( resource == null ) {
				throw new Exception("Cannot load manifest resources!");
			}
			byte[] data = new byte[resource.Length];
			int offset = 0;
			// Stream.Read may return fewer bytes than asked for, so reading repeats until the
			// buffer is full.
			while (offset < data.Length) {
				offset += resource.Read(data, offset, data.Length - offset);
			}
			// UserKeySet keeps any private key in the current user's key store rather than the
			// machine store.
			return new X509Certificate2(data, password, X509KeyStorageFlags.UserKeySet);
		}
	}
}
