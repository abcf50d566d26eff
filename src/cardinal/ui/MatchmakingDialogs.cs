/*
 * Holds the deck-select and matchmaking dialog prefabs set in the inspector. The static Find looks
 * up the scene's instance with Finder.FindOrThrow.
 */
using UnityEngine;

using solnerex.core;
using cardinal.src.dialogs;

namespace cardinal.ui
{
    public sealed class MatchmakingDialogs : MonoBehaviour
    {
        [SerializeField]
        Dialog deckSelectPrefab = null;

        [SerializeField]
        Dialog matchmakingPrefab = null;

        public Dialog DeckSelectPrefab
        {
            get { return deckSelectPrefab; }
        }

        public Dialog MatchmakingPrefab
        {
            get { return matchmakingPrefab; }
        }

        public static MatchmakingDialogs Find()
        {
            return Finder.FindOrThrow<MatchmakingDialogs>();
        }
    }
}
