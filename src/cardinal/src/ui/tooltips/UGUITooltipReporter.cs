/*
 * Forwards pointer enter, exit and click events from a UI element to an
 * EventSystemTooltipProcessor, passing the ITooltipSource on the same GameObject. Both are looked
 * up on first use and cached. An event is ignored while no processor can be found; a missing
 * tooltip source logs an error and disables this component. Enter and exit pass the pointer id,
 * and a click hides the tooltip.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using solnerex.core.commands;
using solnerex.core;
using solnerex.core.ui.ugui.tooltips;

namespace cardinal.src.ui.tooltips
{
    public class UGUITooltipReporter : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        EventSystemTooltipProcessor processor = null;
        ITooltipSource tooltip = null;

        bool assertProcessor()
        {
            // A cached processor skips the search; a successful TryFind stores the result in the
            // field for later events.
            return processor != null || Finder.TryFind(out processor);
        }

        bool assertTooltip()
        {
            if (tooltip == null)
            {
                tooltip = GameObjectUtil.GetMonoInterface<ITooltipSource>(this.gameObject);

                if(tooltip == null)
                {
                    Debug.LogError("UGUITooltipReporter does not have a ITooltipSource!");
                    this.enabled = false;
                    return false;
                }
            }

            return true;
        }

        void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
        {
            if(assertProcessor() && assertTooltip())
            {
                processor.HideTooltip();
            }
        }

        void IPointerEnterHandler.OnPointerEnter(PointerEventData eventData)
        {
            if(assertProcessor() && assertTooltip())
            {
                processor.SignalEnter(eventData.pointerId, tooltip);
            }
        }

        void IPointerExitHandler.OnPointerExit(PointerEventData eventData)
        {
            if(assertProcessor() && assertTooltip())
            {
                processor.SignalExit(eventData.pointerId, tooltip);
            }
        }
    }
}
