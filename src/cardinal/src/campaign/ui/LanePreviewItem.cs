/*
 * Renders one lane preview. Assigning a different model marks it dirty. The next Update shows,
 * creates or hides a child icon, then puts the model's description in the tooltip.
 */
using cardinal.src.campaign.data;
using solnerex.core.ui.ugui.tooltips;
using UnityEngine;
using UnityEngine.UI;
using solnerex.core.data;

namespace cardinal.src.campaign.ui
{
    [RequireComponent(typeof(StringTooltipSource), typeof(cardinal.src.ui.tooltips.UGUITooltipReporter))]
    public class LanePreviewItem : MonoBehaviour, IView<LanePreviewModel>
    {
        private const string FIELD_ICON = "field";
        [SerializeField]
        private TriggeredInstantiator iconInstantiator;
        private LanePreviewIcon icon;
        private LanePreviewModel model;
        private StringTooltipSource tooltip;
        private bool dirty;

        public LanePreviewModel Model
        {
            get { return model; }
            set
            {
                if(!model.Equals(value))
                {
                    model = value;
                    dirty = true;
                }
            }
        }

        private void Awake()
        {
            tooltip = GameObjectUtil.GetComponentOrThrow<StringTooltipSource>(gameObject);
            // Cleared on wake, so no tooltip text shows before the first model is applied.
            tooltip.TooltipString = null;
        }

        private void Update()
        {
            if(dirty)
            {
                dirty = false;
                dirtyUpdate();
            }
        }

        private void dirtyUpdate()
        {
            // An icon shows only for a non-empty image name other than "field" in any letter case.
            // For example, "Field" and "" hide it, while "fire" shows it.
            bool hasIcon = !string.IsNullOrEmpty(model.Image) && model.Image.ToLower() != FIELD_ICON;
            if(!hasIcon)
            {
                if (icon != null)
                {
                    // The icon is deactivated rather than destroyed, so a later model with an
                    // image can reuse it.
                    icon.gameObject.SetActive(false);
                }
            }
            else
            {
                // The icon is created on the first model that needs one, and after that it is only
                // switched back on.
                if(icon == null)
                {
                    iconInstantiator.Instantiate(out icon);
                }
                else
                {
                    icon.gameObject.SetActive(true);
                }
                icon.Model = model.Image;
            }
            tooltip.TooltipString = model.Description;
        }
    }
}
