/*
 * Save request that sets one key to one value, adding it or overwriting the old value.
 */
using System.Collections.Generic;

namespace solnerex.core.settings.serverSettings.save
{
    public class SaveOne : SaveRequest
    {
        private readonly int key;
        private readonly int value;

        public SaveOne(int key, int value)
        {
            this.key = key;
            this.value = value;
        }

        public override void ApplyTo(IDictionary<int, int> map)
        {
            map[key] = value;
        }
    }
}
