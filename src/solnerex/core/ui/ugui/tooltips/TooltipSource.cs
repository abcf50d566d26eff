/*
 * Subclasses supply the tooltip content through getData. markDirty raises Version by one from its
 * start of 1, so a reader comparing it with the number it last saw can tell the content has
 * changed. A press and its release are each passed to the nearest EventSystemTooltipProcessor,
 * with the pointer id, as enter and exit.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace solnerex.core.ui.ugui.tooltips
{
    /// <summary>
    /// A pressable object with tooltip content. A press on it signals the tooltip processor of the
    /// area it lies in; the release signals the processor again.
    /// </summary>
    public abstract class TooltipSource : MonoBehaviour, ITooltipSource, IPointerDownHandler, IPointerUpHandler
    {
        private ulong version = 1;

        public object Data
        {
            get
            {
                return getData();
            }
        }

        public MonoBounds Bounds
        {
            get
            {
                // Looked up on each read; gives null when the object has no MonoBounds.
                return GetComponent<MonoBounds>();
            }
        }

        public ulong Version
        {
            get
            {
                return version;
            }
        }

        protected void markDirty()
        {
            version++;
        }

        protected abstract object getData();

        public void OnPointerDown(PointerEventData eventData)
        {
            // The processor is looked up on each press, on this object and its parents; without
            // one the press is ignored.
            EventSystemTooltipProcessor processor = GetComponentInParent<EventSystemTooltipProcessor>();
            if( processor != null )
            {
                processor.SignalEnter(eventData.pointerId, this);
            }
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            EventSystemTooltipProcessor processor = GetComponentInParent<EventSystemTooltipProcessor>();
            if( processor != null )
            {
                processor.SignalExit(eventData.pointerId, this);
            }
        }
    }
}
