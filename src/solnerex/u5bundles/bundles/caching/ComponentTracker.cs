/*
 * Tracks a Unity component: StillAlive uses Unity's overloaded null check, so a destroyed
 * component counts as dead. GetSourceName refreshes the cached name while the component exists and
 * returns the last known name afterwards.
 */
using UnityEngine;

namespace solnerex.u5bundles.bundles.caching
{
    public class ComponentTracker : IReferenceTracker
    {
        private readonly Component component;
        private string sourceName;

        public ComponentTracker(Component component)
        {
            this.component = component;
            sourceName = component.name;
        }

        public bool StillAlive()
        {
            return component != null;
        }

        public string GetSourceName()
        {
            if (component != null)
            {
                sourceName = component.name;
            }
            return sourceName;
        }
    }
}
