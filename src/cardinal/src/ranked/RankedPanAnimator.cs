/*
 * Drives the ranked scene's pan up to a rank and back down through Animator triggers and
 * parameters, and raises onTitleUpdate when asked. PanToRank and PanDown return coroutines running
 * wait(). wait() yields until any pending pan is finished and the rank and serpent values reported
 * through RankDone, SerpentOnDone and SerpentOffDone match the requested ones. UpdateTitle sends
 * the rank last passed to PanToRank.
 */
using solnerex.core.commands;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Events;

namespace cardinal.src.ranked
{
    public class RankedPanAnimator : MonoBehaviour
    {
        [System.Serializable] 
        public class OnTitleUpdate : UnityEvent<IRank>
        {
        }

        [SerializeField]
        private OnTitleUpdate _onTitleUpdate = new OnTitleUpdate();
        public OnTitleUpdate onTitleUpdate
        {
            get { return _onTitleUpdate; }
        }

        private Animator animator;

        private const string RANK_KEY = "Rank";
        /// <summary>
        /// Pan up and pan down fire the same "Next" trigger; isUp records which direction the next
        /// firing means.
        /// </summary>
        private const string PAN_UP_KEY = "Next";
        private const string PAN_DOWN_KEY = "Next";
        private const string SERPENT_KEY = "Serpent";
        private const string LEGEND_FROM_CONSTELLATION_KEY = "Legend";
        private const string LEGEND_DIRECT_KEY = "LegendDirect";

        /// <summary>
        /// Set when a pan trigger fires and cleared only by PanDone.
        /// </summary>
        private bool waitingOnPan;

        private int currentRank = -1;
        private int desiredRank = -1;

        private bool currentSerpent;
        private bool desiredSerpent;

        private bool isUp;

        private IRank currentTitle;

        private void Awake()
        {
            GameObjectUtil.GetComponentOrThrow(gameObject, out animator);
        }

        public void PanDone()
        {
            waitingOnPan = false;
        }
        public void RankDone(int rank)
        {
            currentRank = rank;
        }

        public void SerpentOnDone()
        {
            currentSerpent = true;
        }
        public void SerpentOffDone()
        {
            currentSerpent = false;
        }
        public void LegendOnDone()
        {
        }
        public void LegendOffDone()
        {
        }

        public Coroutine PanToRank(IRank rank)
        {
            currentTitle = rank;
            // When the view is already up, only the rank parameters change and no pan is awaited.
            // Otherwise the pan-up trigger fires and wait() also blocks until PanDone.
            if (isUp)
            {
                setRankInfo(rank, true);
            }
            else
            {
                isUp = true;
                waitingOnPan = true;
                setRankInfo(rank, false);
                animator.SetTrigger(PAN_UP_KEY);
            }
            return StartCoroutine(wait());
        }

        public Coroutine PanDown()
        {
            isUp = false;
            waitingOnPan = true;
            animator.SetTrigger(PAN_DOWN_KEY);
            return StartCoroutine(wait());
        }

        public void ClickAnywhere(bool isOn)
        {
            animator.SetBool("ClickAnywhere", isOn);
        }

        private IEnumerator wait()
        {
            // setRankInfo seeds the current values from the animator's own parameters, so a rank
            // or serpent state that is already showing needs no callback to finish.
            while (waitingOnPan || currentSerpent != desiredSerpent || currentRank != desiredRank)
            {
                yield return null;
            }
        }

        private void setRankInfo(IRank rank, bool wasUp)
        {
            bool desiredSerpent;
            int desiredRank;

            bool isLegend;
            if (rank.IsLegend)
            {
                desiredRank = 0;
                desiredSerpent = false;
                isLegend = true;
            }
            else
            {
                ConstellationRank constellationRank = (ConstellationRank)rank;

                desiredRank = System.Convert.ToInt32(constellationRank.Constellation);
                // Zero or negative stars show the serpent. A constellation whose index is at most
                // firstSerpentRank starts at -1 stars, so its values -1 and 0 both turn Serpent
                // on.
                desiredSerpent = constellationRank.Stars <= 0;
                isLegend = false;
            }

            // Coming from the down position enables LegendDirect, and coming from an already-up
            // view enables Legend. The other flag is always cleared.
            string legendKey = wasUp == false ? LEGEND_DIRECT_KEY : LEGEND_FROM_CONSTELLATION_KEY;
            string notLegendKey = wasUp == false ? LEGEND_FROM_CONSTELLATION_KEY : LEGEND_DIRECT_KEY;

            currentRank = animator.GetInteger(RANK_KEY);
            currentSerpent = animator.GetBool(SERPENT_KEY);

            this.desiredRank = desiredRank;
            this.desiredSerpent = desiredSerpent;

            animator.SetInteger(RANK_KEY, desiredRank);
            animator.SetBool(SERPENT_KEY, desiredSerpent);

            animator.SetBool(legendKey, isLegend);
            animator.SetBool(notLegendKey, false);
        }

        public void SetSerpent(bool serpent)
        {
            desiredSerpent = serpent;
            animator.SetBool(SERPENT_KEY, serpent);
        }

        public void UpdateTitle()
        {
            onTitleUpdate.Invoke(currentTitle);
        }
    }
}
