/*
 * Hides all player piles on wake, then waits for match data to initialize and shows one pile per
 * player.
 */
using System.Collections;
using solnerex.core;
using UnityEngine;
using zen.src.zen.match;

namespace zen.src.match.monobehaviours.renderers {
    public class PlayerPileActivator : MonoBehaviour {
        [SerializeField] GameObject[] playerPiles = null;

        void Awake() {
            foreach (var pile in playerPiles)
                pile.SetActive(false);
        }

        IEnumerator Start() {
            var md = Finder.FindOrThrow<MatchData>();
            // Polls once per frame, logging a warning on each frame until initialization
            // completes.
            while (!md.Initialized) {
                Debug.LogWarning("waiting for match to initialize");
                yield return null;
            }
            // Piles past the player count stay hidden; playerPiles needs at least as many entries
            // as players.
            for (var i = 0; i < md.Entities.Players.Length; i++)
                playerPiles[i].SetActive(true);
        }
    }
}
