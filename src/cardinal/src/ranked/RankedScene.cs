/*
 * Plays the rank reveal. It fades in from black, sets the legend label or the matching
 * constellation's stars, pans up to the rank, waits for a press, then pans down. Awake routes
 * title updates into the localized title text, connects every constellation's serpent event to the
 * pan animator, and jumps the camera to black.
 */
using solnerex.core.commands;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using cardinal.src.input.commands;
using UnityEngine.UI;

namespace cardinal.src.ranked
{
    public class RankedScene : MonoBehaviour
    {
        [SerializeField]
        private RankedPanAnimator scene;

        [SerializeField]
        private LegendAnimator legendRank;

        [SerializeField]
        private Text rankTitle;

        [SerializeField]
        private List<ConstellationAnimator> constellations = new List<ConstellationAnimator>();

        private void Awake()
        {
            scene.onTitleUpdate.AddListener(updateTitle);

            foreach (ConstellationAnimator anim in constellations)
            {
                anim.onSetSerpent.AddListener(scene.SetSerpent);
            }

            HydraCameraFade.JumpToBlack();
        }

        private void updateTitle(IRank rank)
        {
            rankTitle.text = L.LT((string)RankUtil.RankToName(rank));
        }

        public Coroutine Animate(IRank rank)
        {
            IEnumerator anim;
            if (rank.IsLegend)
            {
                anim = showLegend((LegendaryRank)rank);
            }
            else
            {
                anim = showConstellation((ConstellationRank)rank);
            }

            return StartCoroutine(animate(anim));
        }

        private IEnumerator animate(IEnumerator anim)
        {
            yield return CommandUtil.Execute(HydraCameraFade.GetFadeFromBlack());

            // The inner iterator is stepped by hand and each Current is yielded. This lets Unity
            // wait on the Coroutine that PanToRank returns, so the pan finishes before the click
            // prompt appears.
            while (anim.MoveNext())
            {
                yield return anim.Current;
            }
            yield return StartCoroutine(waitForClick());
            yield return scene.PanDown();
        }

        private IEnumerator waitForClick()
        {
            // The ClickAnywhere animator flag stays on only while the press command is incomplete.
            WaitForPress wait = new WaitForPress(1);
            CommandUtil.Execute(wait);
            scene.ClickAnywhere(true);
            while (!wait.Completed)
            {
                yield return null;
            }
            scene.ClickAnywhere(false);
        }

        private IEnumerator showLegend(LegendaryRank current)
        {
            legendRank.JumpTo(current);
            yield return scene.PanToRank(current);
        }

        private IEnumerator showConstellation(ConstellationRank rank)
        {
            // Constellation 1 maps to list element 0, because index 0 of the rank table is the
            // legend tier.
            constellations[System.Convert.ToInt32(rank.Constellation - 1)].JumpTo(rank.Stars);
            yield return scene.PanToRank(rank);
        }
    }
}
