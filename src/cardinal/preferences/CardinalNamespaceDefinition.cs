/*
 * Exposes the "SettingNamespace" string setting through a wrapper. Its default is "Editor" inside
 * the Unity editor and an empty string elsewhere, and it caches the value it read against the
 * config's Version.
 */
using System;
using solnerex.core.data;
using solnerex.core.settings;
using solnerex.core.settings.config;
using solnerex.core.settings.config.definitions;
using UnityEngine;

namespace cardinal.preferences
{
    public class CardinalNamespaceDefinition
    {
        class Setting : ISetting<string>
        {
            readonly ISetting<string> config;
            string value;
            ulong cached;

            public Setting()
            {
                config = new StringConfigDefinition("SettingNamespace", Application.isEditor ? "Editor" : String.Empty).Get();
            }

            public string Get()
            {
                // Reads the config again only when its Version differs from the last one seen. A
                // null config value is stored as an empty string.
                if (cached != Version)
                {
                    cached = Version;
                    value = config.Get() ?? String.Empty;
                }

                return value;
            }

            public ulong Version { get { return config.Version; } }

            object ISetting.Get()
            {
                return Get();
            }
        }
        readonly ISetting<string> setting = new Setting();

        public ISetting<string> Get()
        {
            return setting;
        }
    }
}
