/*
 * Shows the child object while the subscribed pack data is not openable at the current server
 * time. The check runs every update once the session is initialized and a model is present; the
 * child starts hidden.
 */
using cardinal.data;
using solnerex.core;
using UnityEngine;

namespace cardinal.src.openpack
{
	public class UnopenableIndicator : Subscriber<OpenableData>
	{
		[SerializeField] private GameObject child = default(GameObject);

		private solnerex.core.session.SessionProvider sessionProvider = null;

		private void Awake()
		{
			child.SetActive(false);
		}

		protected override void start()
		{
			base.start();
			Finder.FindOrThrow(out sessionProvider);
		}

		protected override void update()
		{
			base.update();
			if (sessionProvider != null && sessionProvider.Initialized && model != null)
				child.SetActive(!model.IsOpenable(sessionProvider.Session.ServerTimeNow()));
		}
	}
}
