/*
 * Spectates a friend's match as a command coroutine. It shows a message dialog and asks
 * matchmaking for the friend's game. While the request is still searching, it subscribes to the
 * scene change endorser so that scene changes are held back. A session listener keeps any
 * StoppedObserving message that arrives. Once the request ends and the session is still
 * initialized, that stored message is passed on through a StoppedObservingCommand.
 */
using System.Collections;
using cardinal.account;
using cardinal.matchMaking.messages.outgoing;
using cardinal.src.dialogs;
using cardinal.src.match.commands.messageCommands;
using cardinal.src.ui.commands;
using solnerex.core.commands;
using solnerex.core;
using solnerex.core.data.composition;
using solnerex.core.endorsement;
using solnerex.core.matchmaking;
using solnerex.core.matchmaking.messages.incoming;
using solnerex.core.session;
using UnityEngine;

namespace cardinal.src.observation
{
	public class ObserveFriendMatch : Command, IRequestHandler<SceneChangeRequest>
	{
		private readonly BEAMID friend;
		private StoppedObserving stopMessage;
		/// <summary>
		/// Stays true until the search phase ends, so the endorser handler below stalls any scene
		/// change requested in the meantime.
		/// </summary>
		private bool delaySceneChange = true;

		public ObserveFriendMatch(BEAMID friend)
		{
			this.friend = friend;
		}

		protected override IEnumerator execute()
		{

			SessionProvider sessionProvider = Finder.FindOrThrow<SessionProvider>();
			MatchmakingProvider matchmaking = Finder.FindOrThrow<MatchmakingProvider>();
			IDialog prefab = Finder.FindOrThrow<CommonDialogs>().MessagePrefab;
			var data = MessageDialog.Create("matchmaking.observe.title", "matchmaking.observe.message");

			SceneChangeEndorser endorser = Finder.FindOrThrow<SceneChangeEndorser>();
			endorser.Subscribe(this);

			// Registered before the request starts, so handle captures a stop message that arrives
			// at any point.
			sessionProvider.AddListener<solnerex.core.matchmaking.messages.incoming.StoppedObserving>(handle);
			State request = matchmaking.RequestMatch(new ObserveGameForBEAMID(friend));
			var dialog = new ShowDialog(prefab, data);
			CommandUtil.Execute(dialog);
			while (dialog.State != DialogState.Open)
			{
				yield return null;
			}

			while (request.IsActive && request.Status != Statuses.Found)
			{
				yield return null;
			}

			endorser.Unsubscribe(this);
			delaySceneChange = false;

			// The request ended without reaching Found, so there is no match to watch: the dialog
			// is closed and the listener is removed.
			if (!request.IsActive)
			{
				yield return dialog.CloseAndWait();
				sessionProvider.RemoveListener<StoppedObserving>(handle);
				yield break;
			}

			while (request.IsActive)
			{
				yield return null;
			}

			sessionProvider.RemoveListener<StoppedObserving>(handle);

			if (sessionProvider.Initialized)
			{
				if (stopMessage == null)
				{
					Debug.LogWarning("ObserveFriendMatch ended without StopObserving message!");
					yield break;
				}
				yield return new StoppedObservingCommand(stopMessage);

			}
		}

		private void handle(StoppedObserving evt)
		{
			stopMessage = evt;
		}

		IEnumerator IRequestHandler<SceneChangeRequest>.Handle(SceneChangeRequest request)
		{
			while (delaySceneChange)
			{
				yield return null;
			}
		}
	}
}
