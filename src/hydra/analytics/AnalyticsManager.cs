/*
 * Queues analytics messages and posts each one as a web request, checking the reply. Callers use
 * the static LogAnalyticsMessage, which finds the scene instance. While Prefs enables analytics,
 * the message is queued, and once the queue reaches analyticsToBundleCount a coroutine drains it
 * one request at a time. A logout is sent directly on quit or, on mobile, on pause. Settings are
 * read from Prefs on every access.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using solnerex.core;
using solnerex.core.settings.config.definitions;
using cardinal.preferences;
using hydra.analytics.messages;

namespace hydra.analytics
{
	class AnalyticsManager : MonoBehaviour
	{
		private void Awake()
		{
			pendingAnalyticsMessages = new Queue<IAnalyticsMessage>();
		}

		private void OnDestroy()
		{
			if (pendingAnalyticsMessages.Count() > 0)
			{

				foreach (var pending in pendingAnalyticsMessages)
					handleMsg(pending);

				StartCoroutine(buildWWW());
			}
		}

        /// <summary>
        /// <para>OnApplicationQuit() only gets triggered on non-mobile platforms.</para>
        /// </summary>
        /// <seealso href="http://docs.unity3d.com/ScriptReference/MonoBehaviour.OnApplicationQuit.html">OnApplicationQuit()</seealso>
        private void OnApplicationQuit()
        {
            if (Application.isMobilePlatform == false)
            {
                onAppExit();
            }
        }

        /// <summary>
        /// <para>OnApplicationPause() only gets triggered on mobile platforms.</para>
        /// <para>OnApplicationPause() will naturally also be called when the app closes on mobile platforms, 
        /// because it transitions into the inactive state before terminating.</para>
        /// </summary>
        /// <seealso href="http://docs.unity3d.com/ScriptReference/MonoBehaviour.OnApplicationPause.html">OnApplicationPause</seealso>
        /// <seealso href="http://docs.unity3d.com/ScriptReference/MonoBehaviour.OnApplicationQuit.html">OnApplicationQuit</seealso>
        private void OnApplicationPause(bool pauseStatus)
        {
            if (pauseStatus && Application.isMobilePlatform == true)
            {
                onAppExit();
            }
        }

        private void onAppExit()
		{
			// The logout goes straight to handleMsg, bypassing the queue and the reply check in
			// buildWWW.
			if (Enabled)
				handleMsg(new AnalyticsLogOut());
		}

		public static void LogAnalyticsMessage(IAnalyticsMessage msg)
		{
			var mgr = Finder.FindOrThrow<AnalyticsManager>();
			mgr.logAnalyticsMessage(msg);
		}

		private void logAnalyticsMessage(IAnalyticsMessage msg)
		{
			if (Enabled)
			{
				pendingAnalyticsMessages.Enqueue(msg);

				Debug.LogWarning(string.Format("logging analytics message {0} {1} {2}", msg, pendingAnalyticsMessages.Count(), analyticsToBundleCount));
				// With analyticsToBundleCount at 1, the first enqueue brings the count to 1, so
				// every message starts a flush immediately.
				if (pendingAnalyticsMessages.Count() >= analyticsToBundleCount)
					StartCoroutine(buildWWW());
			}
		}

		private System.Collections.IEnumerator buildWWW()
		{
			// Snapshotting and clearing before the first yield sends messages logged while
			// requests are in flight to a fresh queue instead of resending them in this run.
			var analyticsMessages = pendingAnalyticsMessages.ToArray();
			pendingAnalyticsMessages.Clear();

			foreach (var msg in analyticsMessages)
			{
				var www = handleMsg(msg);

				yield return www;

				// A reply counts as failed on a transport error, or when its lowercased text lacks
				// the quoted word success.
				if (!string.IsNullOrEmpty(www.error))
					Debug.LogError(string.Format("AnalyticsError:{0}", www.error));
				else if (!www.text.ToLower().Contains("\"success\""))
					Debug.LogError(string.Format("AnalyticsError:{0}", www.text));
			}
		}

		UnityEngine.WWW handleMsg(IAnalyticsMessage msg)
		{
			var url = msg.url(this);
			var body = msg.body(this);
			var headers = new Dictionary<string, string>();

			// Because a body is passed, WWW sends a POST; the headers stay empty.
			return new WWW(url, body, headers);
		}

		private Queue<IAnalyticsMessage> pendingAnalyticsMessages;

		private int analyticsToBundleCount = 1;

		public bool Enabled
		{
			get { return Prefs.AnalyticsEnabled; }
		}

		public string Hostname
		{
			get { return Prefs.AnalyticsHostname; }
		}

		public int ProductId
		{
			get { return Prefs.AnalyticsProductId; }
		}

		public byte[] SignatureSalt
		{
			get
			{
				string salt = Prefs.AnalyticsSignatureSalt;
				// Copies the string's UTF-16 chars as raw bytes, two per char, so a 5-char salt
				// yields a 10-byte HMAC key.
				var bytes = new byte[salt.Length * sizeof(char)];
				System.Buffer.BlockCopy(salt.ToCharArray(), 0, bytes, 0, bytes.Length);
				return bytes;
			}
		}

		private string _sessionID;
		private string makeSessionID()
		{
			Guid sessionID = Guid.NewGuid();
			_sessionID = sessionID.ToString();
			return _sessionID;
		}
		public string SessionID
		{
			// Created on first read and reused for every later message from this manager.
			get { return _sessionID ?? makeSessionID(); }
		}
	}
}
