/*
 * Maps each integer key to the setting definition that registered it, and throws ArgumentException
 * when a second definition claims a key already taken. The check and the recording happen only in
 * debug builds or the Unity editor; in other builds registerKey does nothing and the dictionary
 * stays empty.
 */
using System.Collections.Generic;

namespace solnerex.core.settings.serverSettings {
    public class UniqueKeyRegistry : IUniqueKeyRegistry {
        private readonly Dictionary<int, ISettingDefinition> registeredKeys = new Dictionary<int, ISettingDefinition>(IntComparer.Comparer);

        public void registerKey(int key, ISettingDefinition setting) {
            if (UnityEngine.Debug.isDebugBuild || UnityEngine.Application.isEditor) {
                ISettingDefinition existing;
                if (registeredKeys.TryGetValue(key, out existing)) {
                    throw new System.ArgumentException(string.Format("Multiple AccountSettings registered to key {0}: {1}, {2}",
                                                                     key, existing, setting));
                }

                registeredKeys[key] = setting;
            }
        }
    }
}
