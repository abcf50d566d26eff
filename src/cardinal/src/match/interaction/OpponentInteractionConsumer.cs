/*
 * Forwards opponent interaction messages from the session to the match's interaction model, and
 * clears that model once the match end is ready. Start waits until the match data is initialized,
 * then sets active, caches both models and registers the listener. Update polls the match-end
 * model's Version and checks for the end only when the version changes. OnDestroy removes the
 * listener if one was registered.
 */
using System.Collections;

using UnityEngine;

using solnerex.core.session;

namespace cardinal.src.match.interaction
{
	public class OpponentInteractionConsumer : MonoBehaviour
	{
		private SessionProvider session;
		private MatchEndModel matchEndModel;
		private OpponentInteractionModel interactionModel;
		private bool active;
		/// <summary>
		/// cached starts at 0, so the first version that differs from 0 triggers a check.
		/// </summary>
		private ulong cached;

		private IEnumerator Start()
		{
			var matchData = HydraMatchData.Find();
			while (!matchData.Initialized)
			{
				yield return null;
			}
			active = true;
			matchEndModel = matchData.MatchEnd;
			interactionModel = matchData.InteractionModel;

			session = SessionProvider.Find();
			session.AddListener<InteractedWithAThingEffect>(handle);
		}

		private void OnDestroy()
		{
			if (session != null)
			{
				session.RemoveListener<InteractedWithAThingEffect>(handle);
			}
		}

		private void Update()
		{
			if (active && cached != matchEndModel.Version)
			{
				cached = matchEndModel.Version;
				checkForEndGame();
			}
		}

		private void checkForEndGame()
		{
			if (matchEndModel.Ready)
			{
				// Clear is called with true once the match-end model reports Ready.
				interactionModel.Clear(true);
			}
		}

		private void handle(InteractedWithAThingEffect effect)
		{
			// Messages that arrive before Start has finished initializing are ignored.
			if (active)
			{
				interactionModel.ProcessMessage(effect);
			}
		}
	}
}
