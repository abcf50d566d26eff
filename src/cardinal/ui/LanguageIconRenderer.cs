/*
 * Icon renderer keyed by locale. Model holds the locale to show and marks the renderer dirty when
 * it changes. GetValidLanguages lists the locales that have a non-null entry in iconMap. The
 * inspector overrides offer every Locale enum value as a key, by its int value and name.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using solnerex.core;
using cardinal.src.ui;

namespace cardinal.ui
{
    public class LanguageIconRenderer: IconRenderer
    {
        Nullable<TextLocalization.Locale> currentLocale;

        public LanguageIconRenderer()
        {}

        public TextLocalization.Locale Model
        {
            get
            {
                // Before the first assignment this reports the default locale.
                return currentLocale.HasValue ? currentLocale.Value : default(TextLocalization.Locale);
            }
            set
            {
                // The first assignment always goes through, even of the default locale, because
                // the stored value starts out empty.
                if (currentLocale.HasValue && currentLocale == value)
                    return;

                currentLocale = value;

                dirty = true;
            }
        }

        public IList<TextLocalization.Locale> GetValidLanguages()
        {
            var valid = new List<TextLocalization.Locale>();
            foreach(var kvp in iconMap)
            {
                if (kvp.Value != null)
                {
                    valid.Add((TextLocalization.Locale)kvp.Key);
                }
            }

            return valid;
        }

        protected override int[] inspectorGetKeys()
        {
            return EnumUtil.IntValues<TextLocalization.Locale>().ToArray();
        }

        protected override string inspectorGetKeyName(int key)
        {
            return EnumUtil.GetName<TextLocalization.Locale>(key) ?? default(TextLocalization.Locale).ToString();
        }

        protected override int intValue
        {
            get
            {
                return (int)Model;
            }
        }
    }
}
