/*
 * In Start, joins this Toggle to the nearest ToggleGroup on this object or its parents by setting
 * the toggle's group and registering it; when no group is found it does nothing.
 */
using solnerex.core.ui.ugui.button;
using UnityEngine;
using UnityEngine.UI;

namespace solnerex.core.ui.ugui.button
{
    [RequireComponent(typeof(Toggle))]
    class RegisterToggleWithGroup : MonoBehaviour
    {
        void Start()
        {
            ToggleGroup group = GetComponentInParent<ToggleGroup>();
            if (group == null)
            {
                return;
            }

            Toggle toggle = GetComponent<Toggle>();
            toggle.group = group;
            group.RegisterToggle(toggle);
        }
    }
}
