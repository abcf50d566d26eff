/*
 * Renders one row of the gauntlet prize list in Start, from a GauntletInfoRewardData assigned to
 * Model beforehand. Header rows set the prize and rank labels. Tier rows format their range into
 * Tier, pick an animator Tier value from 1 to 4 for the row's gradient, and spawn one
 * GauntletInfoRewardIconRenderer per reward through CardinalListUtil.GenerateItems with this
 * object as the prefab provider.
 */
using cardinal.src.ui;
using solnerex.core;
using solnerex.core.data;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.gauntlet
{
    public class GauntletInfoRewardRenderer : MonoBehaviour, IView<GauntletInfoRewardData>, IPrefabProvider<GauntletInfoRewardIcon>
    {
        [UnityEngine.SerializeField]
        private Text PrizesLabel;
        [UnityEngine.SerializeField]
        private Text Tier;
        [UnityEngine.SerializeField]
        private GauntletInfoRewardIconRenderer RewardsPrefab;
        [UnityEngine.SerializeField]
        protected Animator animator;
        [UnityEngine.SerializeField]
        private UnityEngine.Transform RewardParent;

        [UnityEngine.SerializeField]
        private UnityEngine.UI.Text RankLabel;

        private GauntletInfoRewardData model;
        public GauntletInfoRewardData Model
        {
            get
            {
                return model;
            }
            set
            {
                // The setter only stores the data and redraws nothing, so Model must be set before
                // Start runs.
                model = value;
            }
        }

        void Start()
        {
            if(Model.headerText != null)
            {
                PrizesLabel.text = L.LT(Model.headerText);
                // The rank column label depends on which header key this row carries: the
                // leaderboard prize key gets the rank label, any other header the wins label.
                if (Model.headerText == "gauntlet.leaderboard.prize_label")
                {
                    RankLabel.text = L.LT("gauntlet.leaderboard.rank");
                }
                else
                {
                    RankLabel.text = L.LT("draft.selection.wins");
                }

                animator.SetInteger("Tier", 0);
            }
            else
            {
                // Win counts are shown as stored, while leaderboard ranks are zero-based and shown
                // plus one: a wins tier 3 to 5 reads 3-5, a leaderboard tier 0 to 2 reads 1-3, and
                // a single leaderboard rank 0 reads 1.
                if (Model.start != Model.end)
                {
                    if (Model.isWins)
                    {
                        Tier.text = string.Format("{0}-{1}", Model.start, Model.end);
                    }
                    else if (Model.end == -1)
                    {
                        //is infinite
                        if (model.start == 0)
                        {
                            // An end of -1 marks an open-ended leaderboard tier: one starting at 0
                            // covers every participant, while one starting at 10 reads 11-*.
                            Tier.text = L.LT("gauntlet.leaderboard.participation");
                        }
                        else
                        {
                            Tier.text = string.Format("{0}-*", model.start + 1);
                        }                        
                    }
                    else
                    {
                        Tier.text = string.Format("{0}-{1}", Model.start + 1, Model.end + 1);
                    }
                }
                else
                {
                    if (Model.isWins)
                    {
                        Tier.text = Model.start.ToString();
                    }
                    else
                    {
                        Tier.text = (Model.start + 1).ToString();
                    }
                }
                // Set animator for correct gradient for display value
                if (Model.isWins)
                {
                    // The top win tier is MaxWins, or MaxGames when MaxWins is not positive; with
                    // MaxWins 7, a start of 7 gives Tier 4, 6 gives 3, 5 gives 2 and anything
                    // lower 1.
                    int highestDefiniteRank = Model.tournamentDef.Run.MaxWins > 0 ? Model.tournamentDef.Run.MaxWins : Model.tournamentDef.Run.MaxGames;
                    if (Model.start == highestDefiniteRank)
                    {
                        animator.SetInteger("Tier", 4);
                    }
                    else if (Model.start == highestDefiniteRank - 1)
                    {
                        animator.SetInteger("Tier", 3);
                    }
                    else if (Model.start == highestDefiniteRank - 2)
                    {
                        animator.SetInteger("Tier", 2);
                    }
                    else
                    {
                        animator.SetInteger("Tier", 1);
                    }
                }
                else
                {
                    // Leaderboard tiers are graded by zero-based start rank: first place 4, second
                    // 3, third 2, the rest 1.
                    if (Model.start == 0)
                    {
                        animator.SetInteger("Tier", 4);
                    }
                    else if (Model.start == 1)
                    {
                        animator.SetInteger("Tier", 3);
                    }
                    else if (Model.start == 2)
                    {
                        animator.SetInteger("Tier", 2);
                    }
                    else
                    {
                        animator.SetInteger("Tier", 1);
                    }
                }
                // Each reward icon becomes a child of RewardParent, built from RewardsPrefab
                // through GetPrefab.
                if (Model.rewards != null)
                {
                    CardinalListUtil.GenerateItems(Model.rewards, this, RewardParent);
                }

            }
        }

        public IView<GauntletInfoRewardIcon> GetPrefab(GauntletInfoRewardIcon datum)
        {
            return this.RewardsPrefab;
        }
    }
}
