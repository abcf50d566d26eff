/*
 * Save request that removes one key from the settings map; a missing key leaves the map unchanged.
 */
using System.Collections;
using System.Collections.Generic;

namespace solnerex.core.settings.serverSettings.save
{
    public class DeleteOne : SaveRequest
    {
        private readonly int key;

        public DeleteOne(int key)
        {
            this.key = key;
        }

        public override void ApplyTo(IDictionary<int, int> map)
        {
            map.Remove(key);
        }
    }
}
