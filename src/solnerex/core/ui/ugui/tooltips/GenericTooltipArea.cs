using System.Linq;
using solnerex.core.ui.ugui;

using UnityEngine;

namespace solnerex.core.ui.ugui.tooltips
{
    [RequireComponent(typeof(RectTransform))]
    [RequireComponent(typeof(EventSystemTooltipProcessor))]
    public abstract class GenericTooltipArea<T> : MonoBehaviour
    {
        /// <summary>
        /// The seconds a mouse must hover over the tooltip before it appears
        /// </summary>
        [SerializeField]
        private float cursorDelay = 0.5f;

        /// <summary>
        /// The seconds a touch must be held over the tooltip before it appears
        /// </summary>
        [SerializeField]
        private float touchDelay = 0.5f;

        /// <summary>
        /// The padding between the tooltip and region bounds
        /// </summary>
        [SerializeField]
        private int padding = 10;

        /// <summary>
        /// When true, this area switches its parent canvas on and off with the tooltip, so the
        /// canvas must hold nothing else that has to stay visible.
        /// </summary>
        [SerializeField]
        private bool isUniqueCanvas = true;

        /// <summary>
        /// How the tooltip should position itself along the horizontal axis with respect to its tooltip area
        /// </summary>
        [SerializeField]
        private TooltipPositioner.HorizontalBehaviour horizontal;

        /// <summary>
        /// How the tooltip should position itself along the vertical axis with respect to its tooltip area
        /// </summary>
        [SerializeField]
        private TooltipPositioner.VerticalBehaviour vertical;

        /// <summary>
        /// If the tooltip is expected to be dynamically resizing, setting this property to true
        /// will cause the tooltip to constantly reposition itself to maintain proper anchoring.
        /// </summary>
        [SerializeField]
        private bool repositionEveryFrame;

        /// <summary>
        /// determines whether or not to destroy the tooltip go after it is used
        /// </summary>
        [SerializeField]
        private bool destroyTooltipAfterUse;

        private Canvas parentCanvas;

        private TooltipActivator activator;
        private TooltipPositioner positioner;

        private bool tooltipActive;

        private ITooltipSource previousSource;

        /// <summary>
        /// Holds the last activator Version seen; the tooltip state is rebuilt only when that value
        /// changes.
        /// </summary>
        private ulong cachedActivator;

        /// <summary>
        /// Null forces a reposition on the first active frame.
        /// </summary>
        private Vector2? cachedTooltipSizeDelta;

        protected T data;
        protected GameObject tooltip;

        public bool RepositionEveryFrame
        {
            get
            {
                return repositionEveryFrame;
            }
            set
            {
                repositionEveryFrame = value;
            }
        }

        protected abstract GameObject Prefab
        {
            get;
        }

        protected void Start()
        {
            // Read once in Start; Update assumes a parent Canvas exists when isUniqueCanvas is
            // set.
            parentCanvas = this.GetComponentInParent<Canvas>();

            // Collects every ITooltipPressProcessor under this transform; their order sets the
            // priority in TooltipActivator.
            activator = new TooltipActivator(cursorDelay, touchDelay,
                GameObjectUtil.GetMonoInterfaces<ITooltipPressProcessor>(transform).ToArray());
            positioner = new TooltipPositioner(gameObject.GetComponentForced<RectTransformBounds>());

            start();
        }
        protected virtual void start() { }

        protected void Update()
        {
            if( cachedActivator != activator.Version )
            {
                cachedActivator = activator.Version;

                // Inactive is the default; the tooltip shows only when the data is of type T and
                // the subclass accepts it.
                tooltipActive = false;
                data = default(T);
                if( activator.ActiveTooltip != null && activator.ActiveTooltip.Data != null &&
                    activator.ActiveTooltip.Data is T )
                {
                    data = (T)activator.ActiveTooltip.Data;
                    tooltipActive = isDataValid();
                }

                if( tooltipActive )
                {
                    if( tooltip == null )
                    {
                        // Created lazily on first use and reused afterwards by toggling its active
                        // state.
                        tooltip = GameObjectUtil.Instantiate(Prefab, transform);
                    }
                    else if( !tooltip.activeSelf )
                    {
                        tooltip.SetActive(true);
                    }

                    setTooltipData();
                }
                else if( tooltip != null && tooltip.activeSelf )
                {
                    tooltip.SetActive(false);
                }
            }

            if( tooltipActive )
            {
                RectTransform tooltipRect = (RectTransform)tooltip.transform;

                // Repositions when the source changes or the tooltip resizes, for example after
                // new text, as well as every frame when the option is on.
                if( RepositionEveryFrame || previousSource != activator.ActiveTooltip ||
                    cachedTooltipSizeDelta == null || cachedTooltipSizeDelta != tooltipRect.sizeDelta )
                {
                    cachedTooltipSizeDelta = tooltipRect.sizeDelta;

                    previousSource = activator.ActiveTooltip;

                    positioner.Padding = padding;
                    positioner.Horizontal = horizontal;
                    positioner.Vertical = vertical;

                    positioner.Position(activator.ActiveTooltip, tooltipRect);
                }
            }
            else
            {
                previousSource = null;

                if( destroyTooltipAfterUse )
                {
                    // Runs on every inactive frame. Destroy(null) does nothing, and the next
                    // activation instantiates a new tooltip.
                    Destroy(tooltip);
                }
            }

            // The canvas is written only when its state differs, which avoids a canvas rebuild
            // each frame.
            if( isUniqueCanvas && parentCanvas.enabled != tooltipActive )
            {
                parentCanvas.enabled = tooltipActive;
            }
        }

        protected abstract bool isDataValid();
        protected abstract void setTooltipData();
    }
}
