/*
 * Pushes per-category volumes from preference definitions to AudioController. Initialize registers
 * the definitions and runs a first check at once. After that, each frame's Update adds up the
 * Version of every registered definition. When the total differs from the cached total, it
 * re-applies the volume of every category.
 */
using solnerex.core.settings.playerPrefs;
using System;
using System.Collections.Generic;
using UnityEngine;
namespace solnerex.core.audio.settings
{
    public class VolumeControl : MonoBehaviour
    {
        public bool Initialized { get; private set; }

        private ulong cached;

        /// <summary>
        /// Definitions are added only through Initialize and are never removed.
        /// </summary>
        private readonly List<AudioCategoryVolumePrefDefinition> preferences =
            new List<AudioCategoryVolumePrefDefinition>();

        public void Initialize(params AudioCategoryVolumePrefDefinition[] preferences)
        {
            if (Initialized)
            {
                throw new InvalidOperationException("Already Initialized.");
            }
            foreach (AudioCategoryVolumePrefDefinition pref in preferences)
            {
                this.preferences.Add(pref);
            }
            // Update is called directly, so the check runs now rather than waiting for the next
            // frame.
            cached = 0UL;
            Update();
        }

        private void Update()
        {
            if (preferences.Count > 0)
            {
                // The sum serves as a cheap change signal: with versions 3 and 5 the total is 8,
                // and when one rises to 4 the total becomes 9 and triggers a re-apply.
                ulong version = 0UL;
                foreach (AudioCategoryVolumePrefDefinition p in preferences)
                {
                    version += p.Version;
                }
                if (cached != version)
                {
                    cached = version;
                    dirtyUpdate();
                }
            }
        }

        /// <summary>
        /// Re-applies every category, not only the one whose version changed.
        /// </summary>
        private void dirtyUpdate()
        {
            foreach (AudioCategoryVolumePrefDefinition item in preferences)
            {
                AudioController.SetCategoryVolume(item.Category, item.Volume);
            }
        }
    }
}
