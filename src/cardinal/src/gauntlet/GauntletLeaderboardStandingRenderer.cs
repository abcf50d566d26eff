/*
 * Defines the row data for a gauntlet leaderboard and the view that draws it. A row is either a
 * header, built with only isHeader set, or a standing with name, account, score, zero-based rank
 * and whether it is the local player. The renderer writes rank and name and picks an animator Tier
 * value for the row's look, both when it starts and each time it is re-enabled.
 */
using cardinal.src.ui;
using solnerex.core;
using solnerex.core.account;
using solnerex.core.data;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.gauntlet
{
    /// <summary>
    /// Data for the standing a player has on a gauntlet leaderboard
    /// </summary>
    public class GauntletLeaderboardData
    {
        public readonly string displayName;
        public readonly AccountID accountID;
        public readonly int score;
        public readonly int rank;
        public readonly bool isPlayer;

        public readonly bool isHeader;

        public GauntletLeaderboardData(string displayName, AccountID aID, int score, int rank, bool isPlayer = false)
        {
            this.displayName = displayName;
            this.accountID = aID;
            this.score = score;
            this.rank = rank;
            this.isPlayer = isPlayer;
        }

        public GauntletLeaderboardData(bool isHeader)
        {
            this.isHeader = isHeader;
        }
    }

    public class GauntletLeaderboardStandingRenderer : MonoBehaviour, IView<GauntletLeaderboardData>
    {        
        [UnityEngine.SerializeField]
        private UnityEngine.UI.Text Rank;
        [UnityEngine.SerializeField]
        private Text PlayerName;
        [UnityEngine.SerializeField]
        protected Animator animator;
        
        private GauntletLeaderboardData model;
        public GauntletLeaderboardData Model
        {
            get
            {
                return model;
            }
            set
            {
                model = value;
            }
        }

        void Start()
        {
            setAnimator();
        }

        void OnEnable()
        {
            // On the first activation OnEnable runs before Start, when Model may not be assigned
            // yet, hence the null check; Start itself assumes a model.
            if(model != null)
            {
                setAnimator();
            }
        }

        private void setAnimator()
        {
            if (model.isHeader)
            {
                animator.SetInteger("Tier", 0);
            }
            else
            {
                // Ranks are stored from 0, so rank 0 shows as 1.
                Rank.text = (model.rank + 1).ToString();
                // A name starting with '$' is treated as a text key: Trim removes every leading
                // and trailing '$', so $abc becomes abc before L.LT.
                if(string.IsNullOrEmpty(model.displayName) || model.displayName[0] != '$')
                {
                    PlayerName.text = model.displayName;
                }
                else
                {
                    PlayerName.text = L.LT(model.displayName.Trim('$'));
                }

                // The local player's row uses Tier 5 whatever its rank; other rows get 4, 3 or 2
                // for ranks 0 to 2 and 1 beyond.
                if (model.isPlayer)
                {
                    animator.SetInteger("Tier", 5);
                }
                else if (model.rank == 0)
                {
                    animator.SetInteger("Tier", 4);
                }
                else if (model.rank == 1)
                {
                    animator.SetInteger("Tier", 3);
                }
                else if (model.rank == 2)
                {
                    animator.SetInteger("Tier", 2);
                }
                else
                {
                    animator.SetInteger("Tier", 1);
                }
            }
        }
    }
}
