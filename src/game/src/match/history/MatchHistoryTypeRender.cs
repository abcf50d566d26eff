/*
 * Shows the icon GameObject that matches the current EventType and hides the others. Awake builds
 * a map from the serialized type-icon pairs and applies the initial value. After that, a change to
 * Value is applied on the next Update, which activates the mapped icon and deactivates every other
 * non-null icon.
 */
using UnityEngine;
using solnerex.core;
using System;
using System.Collections.Generic;
using hydra.match;

namespace game.src.match.history
{
    // Responsible for rendering a specific UI icon according to match history event type
    public class MatchHistoryTypeRender : MonoBehaviour
    {
        [SerializeField]
        private IconPair[] icons;

        private readonly Dictionary<EventType, GameObject> iconMap = new Dictionary<EventType, GameObject>();

        private EventType value;
        public EventType Value
        {
            get { return value; }
            set { if (this.value != value) { this.value = value; dirty = true; } }
        }

        private bool dirty;

        private void Awake()
        {
            if (icons != null)
            {
                foreach (var pair in icons)
                {
                    // Dictionary.Add throws if the serialized array lists the same Type twice.
                    iconMap.Add(pair.Type, pair.Icon);
                }
            }

            // Applies the default Value straight away, so the icons start in a consistent state.
            dirtyUpdate();
        }

        private void Update()
        {
            if (dirty)
            {
                dirtyUpdate();
            }
        }

        private void dirtyUpdate()
        {
            dirty = false;

            GameObject icon;
            // If Value has no entry, icon stays null and every icon is hidden.
            iconMap.TryGetValue(Value, out icon);

            foreach (var pair in iconMap)
            {
                if (null != pair.Value)
                {
                    pair.Value.SetActive(pair.Value == icon);
                }
            }
        }

        [Serializable]
        public class IconPair
        {
            public EventType Type;
            public GameObject Icon;
        }
    }
}
