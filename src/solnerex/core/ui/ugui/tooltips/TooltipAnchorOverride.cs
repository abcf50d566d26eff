/*
 * Component holding an anchor chosen in the inspector and exposing it read-only.
 * FormerlySerializedAs lets values saved under the name "Anchor" load into the private field.
 */
using UnityEngine;
using UnityEngine.Serialization;

using solnerex.core.layout.screen;

namespace solnerex.core.ui.ugui.tooltips
{
    public class TooltipAnchorOverride : MonoBehaviour, ITooltipAnchorOverride
    {
        public RectAlignmentAnchor.Anchor Anchor
        {
            get
            {
                return anchor;
            }
        }

        [SerializeField]
        [FormerlySerializedAs("Anchor")]
        private RectAlignmentAnchor.Anchor anchor;
    }
}
