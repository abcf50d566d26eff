/*
 * Counts online games, other than the current one, that are waiting on the player's turn, shows
 * that count on a button, and picks a game to jump to. The count is refreshed on start and
 * whenever the notifications version changes. The next-game provider keeps a shared list of
 * visited games, so that successive jumps cycle through the waiting games before any repeats. In
 * offline matches the button destroys itself.
 */
using System;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.match;
using solnerex.core.notifications;
using UnityEngine;
using UnityEngine.UI;
namespace zen.src.match.monobehaviours.renderers.dialogs
{
	public class PlaymatNextGameButton : MonoBehaviour
	{
		private void Start()
		{
			this.nextGame = Finder.FindOrThrow<NextGameProvider>();
			this.notifications = Finder.FindOrThrow<Notifications>();
			MatchModel matchModel = Finder.FindOrThrow<MatchModel>();
			this.currentGameID = matchModel.GameID;
			// Recording the current game keeps later picks from returning to it until the list is
			// cleared.
			this.nextGame.previouslyVisitedGames.Add(this.currentGameID);
			if (!matchModel.IsOfflineMatch)
			{
				this.UpdateCount();
			}
			else
			{
				UnityEngine.Object.Destroy(base.gameObject);
			}
		}

		private void Update()
		{
			if (this.notifications.Initialized && this.notifications.Version != this.cachedVersion)
			{
				this.cachedVersion = this.notifications.Version;
				this.UpdateCount();
			}
		}

		private void UpdateCount()
		{
			CommandUtil.Execute(new global::zen.src.matchMaking.commands.GetReconnectableGames().ThenMaybe(delegate(global::zen.src.matchMaking.commands.GetReconnectableGames reconnectableGames)
			{
				int waitingGames = 0;
				foreach (global::zen.src.matchMaking.commands.ReconnectData reconnectData in reconnectableGames.Games)
				{
					if (reconnectData.myTurn && reconnectData.gameID != this.currentGameID)
					{
						waitingGames++;
						// Of the waiting games not yet visited, the last one in the list becomes
						// next.
						if (!this.nextGame.previouslyVisitedGames.Contains(reconnectData.gameID))
						{
							this.next = reconnectData.gameID;
						}
					}
				}
				// When every waiting game has been visited, the list is cleared and the last
				// waiting game is chosen, which starts a new cycle.
				if (this.next == null)
				{
					this.nextGame.previouslyVisitedGames.Clear();
					foreach (global::zen.src.matchMaking.commands.ReconnectData reconnectData2 in reconnectableGames.Games)
					{
						if (reconnectData2.myTurn && reconnectData2.gameID != this.currentGameID)
						{
							this.next = reconnectData2.gameID;
						}
					}
				}
				if (waitingGames > 0)
				{
					this.animator.gameObject.SetActive(true);
					this.GameCount.text = waitingGames.ToString();
				}
				else
				{
					this.animator.gameObject.SetActive(false);
					this.GameCount.text = "";
				}
			}));
		}

		public void Hint()
		{
			this.animator.SetTrigger("Update");
		}

		public void SetButtonActive(bool interactable)
		{
			this.animator.GetComponent<Button>().interactable = interactable;
		}

		public void GotoNextGame()
		{
			if (this.next != null)
			{
				// Hides the button, sends a message cancelling the current turn, turns off hints
				// and marks the match as expecting a rejoin before leaving.
				base.gameObject.SetActive(false);
				solnerex.core.session.SessionProvider sessionProvider = Finder.FindOrThrow<solnerex.core.session.SessionProvider>();
				sessionProvider.Write(new global::zen.src.matchMaking.messages.CancelPBMTurn(this.currentGameID));
				Finder.FindOrThrow<ZenHinter>().disableHints = true;
				Finder.FindOrThrow<MatchModel>().ExpectingRejoin = true;
				CommandUtil.Execute(HydraCameraFade.GetFadeToBlack().Then(delegate
				{
					// Time is frozen while the scene changes and starts again once the next turn
					// is playing, or once the chain is interrupted after 10 seconds.
					Time.timeScale = 0f;
				}).Then(new ChangeScene(cardinal.SceneName.Menus)).Then(delegate
				{
					// Sets the fade straight back to black once the menu scene has changed, before
					// the next turn is played.
					HydraCameraFade.JumpToBlack();
				}).Then(new global::zen.src.matchMaking.commands.PlayPBMTurnCommand(this.next))
					.InterruptAfter(10f).Then(delegate
					{
						Time.timeScale = 1f;
					}));
			}
		}

		[SerializeField]
		private Text GameCount = null;

		[SerializeField]
		private Animator animator = null;

		private NextGameProvider nextGame;

		private Notifications notifications;

		private ulong cachedVersion;

		private GameID next = null;

		private GameID currentGameID = null;
	}
}
