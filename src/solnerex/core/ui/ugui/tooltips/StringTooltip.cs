/*
 * Shows a localized string in a Text label and keeps it invisible through the CanvasGroup until
 * the RectTransform's size has stayed unchanged for stabilityBuffer frames. This hides the tooltip
 * while layout is still resizing it. The label text is refreshed every Update as well as when
 * TooltipString changes.
 */
using solnerex.core.localization;

using UnityEngine;
using UnityEngine.UI;

namespace solnerex.core.ui.ugui.tooltips
{
    [RequireComponent(typeof(RectTransform))]
    [RequireComponent(typeof(CanvasGroup))]
    public class StringTooltip : MonoBehaviour
    {
        public string TooltipString
        {
            get
            {
                return tooltipString;
            }
            set
            {
                if( tooltipString != value )
                {
                    tooltipString = value;
                    updateTooltip();
                }
            }
        }

        [SerializeField]
        private Text label;

        [SerializeField]
        private CanvasGroup group;

        private readonly LocalizedString model = new LocalizedString();

        [SerializeField]
        private string tooltipString;

        private Vector2? cachedSize;

        private int lastChangeFrameCount = 0;
        private int stabilityBuffer = 2;

        public RectTransform RectTransform
        {
            get;
            private set;
        }

        private void Awake()
        {
            RectTransform = (RectTransform)transform;

            // Replaces any serialized group with the CanvasGroup on this object.
            group = gameObject.GetComponentOrThrow<CanvasGroup>();

            group.alpha = 0f;
        }

        private void Update()
        {
            updateTooltip();
            updateAlpha();
        }

        private void OnEnable()
        {
            // cachedSize is kept, so if the size has not changed since the object was disabled,
            // the label can show on the first Update.
            group.alpha = 0;
        }

        private void updateTooltip()
        {
            model.Set(TooltipString);

            label.text = model;
        }

        private void updateAlpha()
        {
            if( cachedSize == null || cachedSize != RectTransform.sizeDelta )
            {
                group.alpha = 0;
                lastChangeFrameCount = Time.frameCount;

                cachedSize = RectTransform.sizeDelta;
            }
            else if( group.alpha != 1f && ( Time.frameCount - lastChangeFrameCount ) >= stabilityBuffer )
            {
                group.alpha = 1f;
            }
        }
    }
}
