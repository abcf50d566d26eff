/*
 * Shows the indicator while the subscribed data says the player is active and the match has not
 * ended. It also re-evaluates when the match-end model's version changes.
 */
using UnityEngine;

using System;

using solnerex.core;
using cardinal.match.data;
using zen.data;

namespace cardinal.src.match.UI
{
	public class PlayerActiveIndictator : VersionedSubscriber<PlayerIsActiveData>
	{
		[SerializeField] GameObject indicator;
		MatchEndModel matchEndModel;
		ulong endVersion;

		protected override void start()
		{
            matchEndModel = HydraMatchData.Find().MatchEnd;
		}

		protected override void dirtyUpdate()
		{
            indicator.SetActive(model.PlayerIsActive && !matchEndModel.GameEnded);
		}

		protected override void update()
		{
			base.update();

			// Waits until model data exists, and leaves endVersion unchanged until then so the
			// refresh is retried.
			if (endVersion != matchEndModel.Version
				&& model != null)
			{
				endVersion = matchEndModel.Version;
				dirtyUpdate();
			}
		}
	}
}
