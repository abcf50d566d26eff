/*
 * Orders achievement IDs by their associated title text using the locale's culture,
 * case-sensitively. Each title is resolved once and cached by ID.
 */
using System.Collections.Generic;
using solnerex.core;
using solnerex.core.achievements;
using cardinal.src.localization;
using UnityEngine;
using System.Globalization;

namespace cardinal.profile.rendering
{
    public class TitleSort : IComparer<AchievementID>
    {
        private readonly CultureInfo culture;
        private readonly Achievements achievements;
        /// <summary>
        /// Never cleared, so a title is looked up at most once per ID for the lifetime of this
        /// comparer.
        /// </summary>
        private readonly Dictionary<AchievementID, string> cachedNames = new Dictionary<AchievementID, string>();
        public TitleSort(Achievements achievements)
        {
            this.achievements = achievements;
            // The culture is captured once here, so later locale changes do not affect this
            // comparer.
            culture = Finder.FindOrThrow<LocaleProvider>().CultureInfo;
        }

        public int Compare(AchievementID a, AchievementID b)
        {
            var nameA = getName(a);
            var nameB = getName(b);
            return string.Compare(nameA, nameB, false, culture);
        }

        private string getName(AchievementID id)
        {
            string name;
            if(!cachedNames.TryGetValue(id, out name))
            {
                AchievementComponent achievement;
                if(achievements.All.TryGetValue(id, out achievement))
                    name = (string)achievement.GetAttribute<solnerex.core.localization.LocalizableText>(hydra.attributes.HydraAttributes.AssociatedTitle).Value;
                else
                {
                    Debug.LogError("Trying to get name for Achievement ID that isnt a title");
                    // Unknown IDs get an empty name, which sorts ahead of any non-empty title. The
                    // empty name is cached, so the error is logged only once per ID.
                    name = string.Empty;
                }
                cachedNames[id] = name;
            }

            return name;
        }

    }
}
