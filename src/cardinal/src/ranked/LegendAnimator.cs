/*
 * Shows a legend rank by writing RankUtil's display string for it into a serialized text label.
 */
using solnerex.core.commands;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.ranked
{
    public class LegendAnimator : MonoBehaviour
    {
        [SerializeField]
        private FreeTypePluginTextArea label;

        public void JumpTo(LegendaryRank rank)
        {
            label.Text = (string)RankUtil.RankToDisplayString(rank);
        }
    }
}
