/*
 * Read-only view over an attribute holding the account's server settings as integer keys and
 * integer values, with the attribute's version exposed as its own.
 */
using System.Collections;
using System.Collections.Generic;
using solnerex.core.attributes;
using solnerex.core.data.composition;
using solnerex.core.settings.serverSettings;

namespace solnerex.core.settings.serverSettings
{
    public class ServerSettingsData : DataComponent, IVersionedModel
    {
        private readonly IAttribute<Dictionary<int, int>> attribute;

        public ServerSettingsData(IAttribute<Dictionary<int, int>> attribute)
        {
            this.attribute = attribute;
        }

        public ulong Version { get { return attribute.Version; } }

        public void GetAll(IDictionary<int, int> map)
        {
            // A null map counts as empty: nothing is copied.
            if(attribute.Value == null)
            {
                return;
            }

            foreach (var pair in attribute.Value)
            {
                // Overwrites matching keys in the caller's map but leaves its other entries in
                // place.
                map[pair.Key] = pair.Value;
            }
        }

        public bool TryGetValue(int key, out int value)
        {
            if (attribute.Value == null)
            {
                // Missing data reads as not found with value 0.
                value = 0;
                return false;
            }
            return attribute.Value.TryGetValue(key, out value);
        }
    }
}
