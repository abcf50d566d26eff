using UnityEngine;
using System.Collections;
using solnerex.core.session;
using solnerex.core.archetypes;
using solnerex.core.util.instantiation;
using solnerex.core.commands;

namespace cardinal.src.login
{

	/// <summary>
	/// Creates the per-login instance on connect and tears it down on disconnect.
	/// </summary>
	public class ManagePerLoginSessionObject : MonoBehaviour
	{
		SessionProvider session;


		public ITriggeredInstantiator TriggeredInstantiator{
			get{ return gameObject.GetMonoInterfaceOrThrow<ITriggeredInstantiator> (); }
		}


		void Start ()
		{
			session = solnerex.core.Finder.FindOrThrow<SessionProvider> ();

			// Listeners are removed in OnDestroy, so the session stops calling this object once it
			// is destroyed.
			session.AddListener<SessionProvider.Connected> (onConnected);
			session.AddListener<SessionProvider.Disconnected> (onDisconnected);

			//run for if you start this object after the session is intiatited
			if (session.Initialized)
				onConnected (null);

		}

		void OnDestroy ()
		{
			if (session == null)
				return;
			session.RemoveListener<SessionProvider.Connected> (onConnected);
			session.RemoveListener<SessionProvider.Disconnected> (onDisconnected);
		}

		void onConnected (SessionProvider.Connected evt)
		{
			// Called for each Connected event and once from Start, so this can run twice if both
			// happen.
			TriggeredInstantiator.Instantiate ();
		}

		void onDisconnected (SessionProvider.Disconnected evt)
		{
			// Destruction waits one frame so that other disconnect handlers can still reach the
			// instance during this frame.
			CommandUtil.Execute (delayedDestroyInstance (1));
		}


		IEnumerator delayedDestroyInstance (int framesToWait)
		{
			for (int i = 0; i < framesToWait; i++)
				yield return null;

			TriggeredInstantiator.DestroyInstance ();
		}
	}

}
