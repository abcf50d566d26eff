/*
 * Queues analytics messages and sends each as a WWW request built from the message's URL and query
 * body. LogAnalyticsMessage finds the manager through GameManagers and enqueues only while the
 * AnalyticsEnabled preference is on. Once the queue reaches analyticsToBundleCount, a coroutine
 * takes a snapshot of it, clears it and sends the messages one at a time. Start sends an
 * application-start message directly. An application-end message goes out on quit on desktop, or
 * on pause on mobile.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using solnerex.core.device;
using solnerex.core.settings.config;
using solnerex.core.settings.config.definitions;

using zen.analytics.messages;
using zen.src.preferences;

using System.Linq;

namespace zen.analytics
{
	internal class AnalyticsManager : MonoBehaviour, IGameManager
	{
		private Queue<IAnalyticsMessage> pendingAnalyticsMessages;

		private String _sessionID = null;

		/// <summary>
		/// Queue size that triggers a send; at 1, every logged message starts a send at once.
		/// </summary>
		private int analyticsToBundleCount = 1;

		public AnalyticsManager()
		{
		}

		public static void LogAnalyticsMessage( IAnalyticsMessage msg )
		{
			GameManagers.GetMgr<AnalyticsManager>().logAnalyticsMessage( msg );
		}

		private void Awake()
		{
			this.pendingAnalyticsMessages = new Queue<IAnalyticsMessage>();
		}

		private void Start()
		{
			// Sent directly rather than queued, and without checking Enabled.
			this.handleMsg( new AnalyticsApplicationStart() );
		}

		private void OnDestroy()
		{
			if( Enumerable.Count<IAnalyticsMessage>( pendingAnalyticsMessages ) > 0 )
			{
				foreach( IAnalyticsMessage msg in pendingAnalyticsMessages )
				{
					this.handleMsg( msg );
				}
				
				StartCoroutine( buildWWW() );
			}
		}

		private void OnApplicationQuit()
		{
		    if( !Application.isMobilePlatform )
		    {
                onAppExit();
		    }
		}

		private void OnApplicationPause( bool pauseStatus )
		{
		    // The end event is sent only when the app is paused, not when it resumes.
		    if( pauseStatus && Application.isMobilePlatform )
		    {
                onAppExit();
		    }
		}

		private void onAppExit()
		{
            if( Enabled )
            {
                this.handleMsg( new AnalyticsApplicationEnd() );
            }
		}

		private void logAnalyticsMessage( IAnalyticsMessage msg )
		{
			if( Enabled )
			{
				this.pendingAnalyticsMessages.Enqueue( msg );

				Debug.LogWarning(string.Format("logging analytics message {0} {1} {2}", msg, Enumerable.Count<IAnalyticsMessage>(pendingAnalyticsMessages), analyticsToBundleCount) );

				if( Enumerable.Count<IAnalyticsMessage>(pendingAnalyticsMessages) >= analyticsToBundleCount )
				{
					StartCoroutine( buildWWW() );
				}
			}
		}

		IEnumerator buildWWW()
		{
		    
			// Taking a snapshot and clearing the queue first means messages logged during the
			// sends wait for a later batch and leave this loop's array untouched.
			IAnalyticsMessage[] messages = pendingAnalyticsMessages.ToArray();
			this.pendingAnalyticsMessages.Clear();

			foreach( IAnalyticsMessage msg in messages )
			{
				WWW www = this.handleMsg(msg);
				// Waits for each request to finish before starting the next, so messages go out in
				// queue order.
				yield return www;
				
				if( !string.IsNullOrEmpty(www.error) )
					Debug.LogWarning(string.Format("AnalyticsError: ({0}) {1}", www.error, www.text));
			}
		}

		private WWW handleMsg( IAnalyticsMessage msg )
		{
			String url = msg.url( this );
			String body = msg.body( this );

			Debug.Log( string.Format("AnalyticsManager.handleMsg({0}?{1})", url, body) );

			// The body becomes the query string, so a WWW with only a URL sends everything as a
			// GET.
			return new WWW( url + "?" + body );
		}

		public bool Enabled
		{
			get
			{
				return (bool)Prefs.AnalyticsEnabled;
			}
		}

		public string URL
		{
			get
			{
				return (string)Prefs.AnalyticsURL;
			}
		}

		private string makeSessionID()
		{
			Guid uuid = Guid.NewGuid();

			_sessionID = uuid.ToString();
			return _sessionID;
		}

		public String SessionID
		{
			get
			{
				// The session ID is a GUID created on first read and reused for the life of this
				// component.
				return _sessionID != null ? _sessionID : makeSessionID();
			}
		}
	}
}
