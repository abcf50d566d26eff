// Stand-in for the game engine's ToggleGroup: at most one of its Toggles is on.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ToggleGroup : UIBehaviour
    {
        private readonly List<Toggle> toggles = new List<Toggle>();

        public bool allowSwitchOff { get; set; }

        /// <summary>Turns off every other Toggle of the group.</summary>
        public void NotifyToggleOn(Toggle toggle)
        {
            // Unlike Unity, which throws, a toggle outside the group is not checked.
            foreach (var other in toggles.ToList())
                if (other != toggle)
                    other.isOn = false;
        }

        public void RegisterToggle(Toggle toggle)
        {
            if (!toggles.Contains(toggle))
                toggles.Add(toggle);
        }

        public void UnregisterToggle(Toggle toggle)
        {
            toggles.Remove(toggle);
        }

        public bool AnyTogglesOn()
        {
            return toggles.Any(t => t.isOn);
        }

        public IEnumerable<Toggle> ActiveToggles()
        {
            return toggles.Where(t => t.isOn);
        }

        public void SetAllTogglesOff()
        {
            bool oldAllowSwitchOff = allowSwitchOff;
            allowSwitchOff = true;
            foreach (var toggle in toggles.ToList())
                toggle.isOn = false;
            allowSwitchOff = oldAllowSwitchOff;
        }
    }
}
