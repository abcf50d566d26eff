/*
 * Switches the profile between current and best rank displays, keeping the arena groups in step
 * with the rank groups. A tooltip shows the best-rank string while best ranks are hidden and the
 * current-rank string otherwise.
 */
using solnerex.core.ui.ugui.tooltips;
using UnityEngine;

namespace cardinal.src.profile.rendering
{
    class AvatarRankToggle : MonoBehaviour
    {
        [SerializeField] 
        private GameObject currentRanks;
        [SerializeField] 
        private GameObject bestRanks;
        [SerializeField] 
        private GameObject currentArenas;
        [SerializeField] 
        private GameObject bestArenas;
        [SerializeField] 
        private StringTooltipSource tooltip;
        [SerializeField] 
        private string bestRankTooltipString = "profile.changestatedisplay.best.tooltip";
        [SerializeField]
        private string currentRankTooltipString = "profile.changestatedisplay.current.tooltip";

        public void Awake()
        {
            updateTooltip();
        }
        
        public void ToggleRanks()
        {
            currentRanks.SetActive(!currentRanks.activeSelf);
            // Best ranks are set from the already flipped current state, so the two end up
            // opposite after each toggle even if they started equal.
            bestRanks.SetActive(!currentRanks.activeSelf);
            // Arenas follow the rank state, so current or best is shown for both.
            currentArenas.SetActive(currentRanks.activeSelf);
            bestArenas.SetActive(bestRanks.activeSelf);
            updateTooltip();
        }

        private void updateTooltip()
        {
            // activeInHierarchy treats best ranks under an inactive parent as hidden.
            tooltip.TooltipString = !bestRanks.activeInHierarchy ? bestRankTooltipString : currentRankTooltipString;
        }

    }
}
