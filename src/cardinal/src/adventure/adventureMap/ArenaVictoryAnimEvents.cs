/*
 * Per-token state for the victory token sequence: IsVictory reports whether the token object is
 * active in the hierarchy, RunVictoryAnim fires the configured Animator trigger, and
 * StartNextCollect sets the flag that the sequence waits on.
 */
using UnityEngine;
using solnerex.core;

namespace cardinal.src.adventure.adventureMap {
	[RequireComponent(typeof(Animator))]
	public class ArenaVictoryAnimEvents : MonoBehaviour {
		[SerializeField]
		private GameObject VictoryToken;
		[SerializeField]
		private string victoryCountTriggerParameter = "VictoryCount";

		public bool IsVictory {
			get{ return VictoryToken.activeInHierarchy; }
		}

		/// <summary>
		/// Nothing here resets this flag, so once it is set, any later wait on this token passes at
		/// once.
		/// </summary>
		public bool DisplayNextCollect;

		private ConfigureArenaMapVictoryTokens victoryTokens;

		void Start () {
			Finder.TryFind (out victoryTokens);
		}

		public void RunVictoryAnim () {
			GetComponent<Animator>().SetTrigger(victoryCountTriggerParameter);
		}

		public void StartNextCollect () {
			DisplayNextCollect = true;
		}

		public void IncreaseWinnings () {
			victoryTokens.IncreaseWinnings();
		}
	}
}
