/*
 * Shows a single quest tooltip beside this object whenever the tooltip activator reports a quest
 * source. Start waits frame by frame until a DefaultTooltipArea can be found, then builds the
 * activator from the press processors under that area. Update does its main work only when the
 * activator's Version changes: it creates the tooltip instance on first use, shows or hides it,
 * and passes it the source's data. While the tooltip is active, Update also keeps it level with
 * the source on every frame.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using solnerex.core;
using solnerex.core.data.composition;
using UnityEngine;
using UnityEngine.UI;
using cardinal.src.ui.tooltips;
using solnerex.core.ui.ugui.tooltips;

namespace cardinal.src.dailyGoals
{
    public class ProfileQuestTooltip : MonoBehaviour
    {
        [SerializeField]
        private SubscriptionProvider prefab = null;
        [SerializeField]
        private float cursorDelay = 0.5f;
        [SerializeField]
        private float touchDelay = 0.5f;

        private TooltipActivator activator;
        private SubscriptionProvider tooltip;
        private bool tooltipActive = false;
        /// <summary>
        /// Last Version handled; Update compares against it so the tooltip is rebuilt only on a
        /// change.
        /// </summary>
        private ulong cachedActivator = 0;
        private RectTransform tooltipRect;

        private IEnumerator Start()
        {
            DefaultTooltipArea defaultTooltipArea;
            while (!Finder.TryFind<DefaultTooltipArea>(out defaultTooltipArea))
            {
                yield return null;
            }

            activator = new TooltipActivator(cursorDelay, touchDelay, GameObjectUtil.GetMonoInterfaces<ITooltipPressProcessor>(defaultTooltipArea.transform).ToArray());
        }

        void Update()
        {
            if (activator != null && cachedActivator != activator.Version)
            {
                cachedActivator = activator.Version;

                DataComposition data = null;
                if (activator.ActiveTooltip is QuestTooltipSource)
                    data = activator.ActiveTooltip.Data as DataComposition;

                // A source that is not a quest, or a quest whose Data is not a DataComposition,
                // counts as inactive and hides the tooltip.
                tooltipActive = data != null;
                if (tooltipActive)
                {
                    if (tooltip == null)
                    {
                        tooltip = GameObjectUtil.Instantiate(prefab, this.transform);
                        GameObjectUtil.GetComponentOrThrow<RectTransform>(tooltip, out tooltipRect);
                        CanvasGroup grp = GameObjectUtil.GetComponentForced<CanvasGroup>(tooltip);
                        grp.interactable = false;
                        grp.blocksRaycasts = false;
                        LayoutElement elmt = GameObjectUtil.GetComponentOrThrow<LayoutElement>(tooltip);
                        elmt.ignoreLayout = false;
                        // Anchors and pivots on the right edge, centred vertically, so the
                        // tooltip's right side sits at the parent's right edge. Its size comes
                        // from the layout element's preferred size.
                        tooltipRect.anchorMin = new Vector2(1, 0.5f);
                        tooltipRect.anchorMax = new Vector2(1, 0.5f);
                        tooltipRect.pivot = new Vector2(1, 0.5f);
                        tooltipRect.sizeDelta = new Vector2(elmt.preferredWidth, elmt.preferredHeight);
                        tooltipRect.anchoredPosition = Vector2.zero;
                        tooltip.gameObject.SetActive(true);
                    }
                    else if (tooltip.gameObject.activeSelf == false)
                    {
                        tooltip.gameObject.SetActive(true);
                    }
                    tooltip.Data = data;
                }
                else
                {
                    if (tooltip != null && tooltip.gameObject.activeSelf)
                    {
                        tooltip.gameObject.SetActive(false);
                    }
                }
            }
            if (tooltipActive)
            {
                // Only y follows the source; x keeps the position the anchoring gave it.
                Vector3 pos = tooltipRect.position;
                pos.y = activator.ActiveTooltip.transform.position.y;
                tooltipRect.position = pos;
            }
        }
    }
}
