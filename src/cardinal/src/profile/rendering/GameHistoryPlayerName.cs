/*
 * Shows one side's name for a match history entry: the player's user name, or the opponent's user
 * name or deck name, cut to a set length with a suffix when it runs long. Awake clears the text,
 * and each dirtyUpdate rewrites it from the GameHistoryItemData model.
 */
using cardinal.src.profile.data;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.profile.rendering
{
    [RequireComponent(typeof(Text))]
    class GameHistoryPlayerName : VersionedSubscriber<GameHistoryItemData>
    {
        /// <summary>
        /// When true the player's side is shown; when false the opponent's.
        /// </summary>
        [SerializeField]
        private bool isPlayer1;
        /// <summary>
        /// The default of 0 leaves names untruncated unless a length is set in the inspector.
        /// </summary>
        [SerializeField]
        private int maxCharactersForName = 0;
        [SerializeField]
        private string truncationIndicator = "...";

        private Text textArea;

        /// <summary>
        /// Clearing here keeps any placeholder text from showing before the first model update.
        /// </summary>
        private void Awake() {
            textArea = GetComponent<Text>();
            textArea.text = string.Empty;
        }

        protected override void dirtyUpdate()
        {
            string nameText = string.Empty;
            if (isPlayer1)
            {
                nameText = (string)model.MatchHistory.Player.UserName;
            }
            else
            {

                // Solo arena and story opponents (the AI) are shown by deck name rather than user name.
                if (model.MatchHistory.matchType == hydra.enums.MatchHistoryType.SoloArena ||
                    model.MatchHistory.matchType == hydra.enums.MatchHistoryType.Story)
                {
                    nameText = (string)model.MatchHistory.Opponent.DeckName;
                }
                else
                {
                    nameText = (string)model.MatchHistory.Opponent.UserName;
                }
            }
            
            // Zero or negative max length disables truncation; e.g. max 5 turns "Alexandra" into
            // "Alexa...".
            if (maxCharactersForName <= 0 || nameText.Length <= maxCharactersForName)
            {
                textArea.text = nameText;
            }
            else
            {
                // The suffix adds to the kept characters, so max 5 with "..." shows 8 characters
                // in all.
                string resultString = nameText.Substring(0, maxCharactersForName);
                // A null indicator truncates without any suffix.
                if (truncationIndicator != null)
                    resultString += truncationIndicator;
                
                textArea.text = resultString;
            }
        }
    }
}
