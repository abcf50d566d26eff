/*
 * Fills one continue-game menu row from ReconnectData and acts on the game it shows. Configure
 * sets the animator flags, the player name labels, the elapsed-time text and the ranked or friend
 * icon, and stores the game's ID. StartGame hands that stored ID to the parent ContinueGameMenu to
 * reconnect. DismissGame sends a dismissal through the session and plays the close animation.
 * DismissComplete then destroys the row.
 */
using UnityEngine;
using UnityEngine.UI;
using solnerex.core;
using solnerex.core.match;
using solnerex.core.session;
using zen.src.matchMaking.commands;
using zen.src.matchMaking.messages;

namespace zen.src.menus
{
    public class ContinueGameMenuItem : MonoBehaviour
    {
        [SerializeField]
        private Animator animator = null;
        [SerializeField]
        private Text timeSinceLastPlay = null;
        [SerializeField]
        private Text[] nameLabels = null;
        [SerializeField]
        private GameObject rankedIcon = null;
        [SerializeField]
        private GameObject friendIcon = null;

        /// <summary>
        /// Set only when Configure gets non-null data; StartGame and DismissGame pass it on, so it
        /// stays null until then.
        /// </summary>
        private GameID gameID = null;

        public void Configure(ReconnectData data)
        {
            if (data != null)
            {
                if (animator != null)
                {
                    animator.SetBool("MyTurn", data.myTurn);
                    animator.SetBool("IsExpansion", data.isExpansion);
                }
                // Each name fills the label at the same index, so nameLabels needs at least
                // data.names.Length entries.
                for (var i = 0; i < data.names.Length; ++i)
                {
                    // A null currentTurnPlayer marks a finished game, so every name is grey and
                    // GameComplete is set true below.
                    if (data.currentTurnPlayer == null)
                    {
                        nameLabels[i].text = "<color=grey>" + data.names[i].username + "</color>";
                    }
                    else if (data.names[i].accountID == data.currentTurnPlayer)
                    {
                        nameLabels[i].text = "<color=teal>" + data.names[i].username + "</color>";
                    }
                    else
                    {
                        nameLabels[i].text = data.names[i].username;
                    }
                }
                animator.SetBool("GameComplete", data.currentTurnPlayer == null);

                //disable unused ones
                for (var i = data.names.Length; i < nameLabels.Length; ++i)
                {
                    nameLabels[i].text = "";
                    nameLabels[i].gameObject.SetActive(false);
                }

                // Integer division truncates, so 59 minutes shows "59m ago", 150 gives hours 2 and
                // shows "2h ago", and 3000 gives hours 50, days 2 and shows "2d ago".
                var minutes = data.minutesSinceLastPlay;
                var hours = minutes/60;
                var days = hours/24;
                if (hours == 0)
                {
                    timeSinceLastPlay.text = minutes + "m ago";
                }
                else if (days == 0)
                {
                    timeSinceLastPlay.text = hours + "h ago";
                }
                else
                {
                    timeSinceLastPlay.text = days + "d ago";
                }
                gameID = data.gameID;

                // Exactly one icon shows; any game type other than "FriendChallenge" counts as
                // ranked.
                rankedIcon.SetActive(data.gameType != "FriendChallenge");
                friendIcon.SetActive(data.gameType == "FriendChallenge");
            }
        }

        public void StartGame()
        {
            //open it!
            GetComponentInParent<ContinueGameMenu>().ReconnectTo(gameID);
        }

        public void DismissGame()
        {
            var session = Finder.FindOrThrow<SessionProvider>();
            // The row stays on screen after the dismissal is written; it is removed only when
            // DismissComplete runs.
            session.Write(new DismissPBMGame(gameID));
            animator.SetTrigger("GameClose");
        }

        public void DismissComplete()
        {
            Destroy(gameObject);
        }
    }
}
