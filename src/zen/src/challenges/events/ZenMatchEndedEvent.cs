/*
 * Match-end event that carries whether the match was won, the score and an expansion flag; the win
 * challenges read Winner and Score.
 */
using offlineChallenges.events;

namespace zen.src.challenges.events {

	public class ZenMatchEndedEvent : MatchEndedEvent {
		public readonly bool Winner;
		public readonly int Score;
		public readonly bool IsExpansion;

		public ZenMatchEndedEvent(bool winner, int score, bool isExpansion) {
			this.Winner = winner;
			this.Score = score;
			this.IsExpansion = isExpansion;
		}
	}
}
