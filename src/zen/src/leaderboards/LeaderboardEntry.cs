/*
 * Unity UI row that shows one leaderboard line's rank, name and rating, and can recolor all three
 * texts to mark a row.
 */
using UnityEngine;
using UnityEngine.UI;
using zen.enums;

namespace zen.src.leaderboards {
	public class LeaderboardEntry : MonoBehaviour {
		
		[SerializeField]
		private Text
			Rank = null,
			Name = null,
			Elo = null;

		[SerializeField]
		Color highlightColor = Color.white;
		
		public void SetUpLeaderBoardEntry(int rank, string name,  double elo, bool highlight){
			Rank.text = rank.ToString();
			Name.text = name;
			// The rating uses default double formatting, so fractional values keep their decimals.
			Elo.text = elo.ToString ();
			if (highlight){
				Rank.color = highlightColor;
				Name.color = highlightColor;
				Elo.color = highlightColor;
			}
		}
	}
}
