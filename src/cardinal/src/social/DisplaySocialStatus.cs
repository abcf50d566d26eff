/*
 * Sets its Text once at Start to the localized online or offline label, picked by whether the
 * session provider is initialized; the label does not update afterwards.
 */
using solnerex.core;
using solnerex.core.session;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.social
{
	[RequireComponent(typeof(Text))]
	public class DisplaySocialStatus : MonoBehaviour
	{
		private SessionProvider sessionProvider;

		private void Start()
		{
			Finder.FindOrThrow<SessionProvider>(out sessionProvider);
			GetComponent<Text>().text = L.LT(getOnlineStatusLocKey());
		}

		private string getOnlineStatusLocKey()
		{
			var locKey = "social.status.online";
			if (!sessionProvider.Initialized)
			{
				locKey = "social.status.offline";
			}

			return locKey;
		}
	}

	public class Session
	{
		public readonly string URL;
		public readonly string SessionID;
	}
}
