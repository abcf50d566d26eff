/*
 * Shows a game history entry's match outcome as localized text, coloured with lossColor for
 * losses.
 */
using cardinal.src.profile.data;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.profile.rendering {

	[RequireComponent(typeof(Text))]
	class GameHistoryResultRenderer : VersionedSubscriber<GameHistoryItemData> {
	
		[SerializeField] private Color lossColor = new Color(0.45490196f, 0.11764706f, 0.11764706f);

		void Awake() {
			this.GetComponent<Text>().text = string.Empty;
		}
		protected override void dirtyUpdate() {
			this.GetComponent<Text>().text = L.LT(string.Format("profile.match.outcomes.{0}", this.model.MatchHistory.Outcome));
			// Only a loss changes the colour; other outcomes keep the Text's current colour.
			if(this.model.MatchHistory.Outcome == MatchEndModel.Outcomes.Loss) {
				this.GetComponent<Text>().color = this.lossColor;
			}
		}
	}
}
