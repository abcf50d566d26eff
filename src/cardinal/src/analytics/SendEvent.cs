/*
 * Posts one analytics event as JSON from a coroutine command. It builds the target URL from the
 * configured base address and the event name, sends the serialized payload as a UTF-8 body, waits
 * for the reply, and logs a warning if the send fails.
 */
using System;

using UnityEngine;

using solnerex.core.commands;

using cardinal.preferences;

namespace cardinal.src.analytics {

	public class SendEvent : Command {

		readonly string eventName;
		readonly object json;

		public SendEvent (string eventName, object json) {
			this.eventName = eventName;
			this.json = json;
		}

		override protected System.Collections.IEnumerator execute () {

			string baseURL = Prefs.AnalyticsURL;
			// No URL means analytics is off, so finish without sending.
			if (string.IsNullOrEmpty(baseURL)) {
				yield break;
			}
			Uri url = new Uri(new Uri(baseURL), eventName);
			string data = JSON.ToJSON(json, false);

			if (Application.isEditor && Prefs.DebugAnalytics) {
				Debug.LogFormat("Analytics {0} POST {1}", url, data);
			}

			WWW post = new WWW(url.ToString(), System.Text.Encoding.UTF8.GetBytes(data));
			yield return post;

			if (!string.IsNullOrEmpty(post.error)) {
				Debug.LogWarningFormat("Analytics - Could not send {0}: {1}", eventName, post.error);
			} else if (post.bytesDownloaded == 0) {
				Debug.LogWarningFormat("Analytics - Could not send {0}: {1}", eventName, "NO REPLY");
			} else if (Application.isEditor && Prefs.DebugAnalytics) {
				Debug.Log("Analytics - Success: " + eventName);
			}

		}

	}

}
