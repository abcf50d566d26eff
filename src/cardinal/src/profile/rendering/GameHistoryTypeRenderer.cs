/*
 * Shows the icon for a game history entry's match type by hiding all eight icon objects and then
 * activating the one that matches.
 */
using cardinal.src.profile.data;
using UnityEngine;
using UnityEngine.UI;

using hydra.enums;

namespace cardinal.src.profile.rendering {
	
	class GameHistoryTypeRenderer : VersionedSubscriber<GameHistoryItemData> {
		[SerializeField] private GameObject battle = null;
		[SerializeField] private GameObject versus = null;
		[SerializeField] private GameObject ranked = null;
		[SerializeField] private GameObject story = null;
		[SerializeField] private GameObject solo = null;
		[SerializeField] private GameObject chaos = null;
		[SerializeField] private GameObject gauntlet = null;
		[SerializeField] private GameObject friend = null;
		
		protected override void dirtyUpdate() {
			MatchHistoryType type = this.model.MatchHistory.matchType;

			// Every icon is hidden first, so exactly one is visible after each update; each of the
			// eight fields needs an assigned object, since each is used without a null check.
			this.battle.SetActive(false);
			this.versus.SetActive(false);
			this.ranked.SetActive(false);
			this.story.SetActive(false);
			this.solo.SetActive(false);
			this.chaos.SetActive(false);
			this.gauntlet.SetActive(false);
			this.friend.SetActive(false);

			// For a Gauntlet entry the chain reaches the sixth test, and only the gauntlet object
			// ends up active.
			if (type == MatchHistoryType.VersusArena) {
				this.versus.SetActive(true);
			}
			else if (type == MatchHistoryType.RankedBattle) {
				this.ranked.SetActive(true);
			}
			else if (type == MatchHistoryType.Story) {
				this.story.SetActive(true);
			}
			else if (type == MatchHistoryType.SoloArena) {
				this.solo.SetActive(true);
			}
			else if (type == MatchHistoryType.ChaosArena) {
				this.chaos.SetActive(true);
			}
			else if (type == MatchHistoryType.Gauntlet) {
				this.gauntlet.SetActive(true);
			}
			else if (type == MatchHistoryType.FriendChallenge) {
				this.friend.SetActive(true);
			}
			else {
				// Any type not matched above falls back to the battle icon.
				this.battle.SetActive(true);
			}
		}
	}
}
