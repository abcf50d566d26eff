/*
 * On fade-out, on layer 1, closes the movie portal and waits for it, but only if the portal's own
 * object is active.
 */
using System.Collections;
using System.Collections.Generic;
using cardinal.src.campaign;
using cardinal.src.scenes.transitions;
using solnerex.core.settings.config.definitions;
using UnityEngine;


namespace cardinal.src.scenes.transitions.scenetransitions
{
	public class CloseMoviePortal : HandleSceneTransition
	{
		[SerializeField]
		private CampaignMovieFileLoader portal;

		protected override IEnumerator fadeOut(SceneTransitionType targetSceneType)
		{
			if (portal.gameObject.activeSelf)
			{
				IEnumerator close = portal.CloseAndWait();
				// The close routine is stepped by hand and each value it yields is passed on, so
				// the wait happens inside this coroutine.
				while (close.MoveNext())
				{
					yield return close.Current;
				}
			}
		}

		public override int FadeInLayer { get { return 1; } }
		public override int FadeOutLayer { get { return 1; } }
}
}
