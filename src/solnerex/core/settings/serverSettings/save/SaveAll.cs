/*
 * Save request that replaces the whole map: keys not in its pairs are removed.
 */
using System.Collections;
using System.Collections.Generic;

namespace solnerex.core.settings.serverSettings.save
{
    public class SaveAll : SaveMany
    {
        public SaveAll(IEnumerable<KeyValuePair<int, int>> pairs)
            : base(pairs)
        {
        }

        public SaveAll(IDictionary<int, int> pairs)
            : base(pairs)
        {
        }

        public override void ApplyTo(IDictionary<int, int> map)
        {
            // Clearing first is what turns the merge done by the base class into a full replace.
            map.Clear();
            base.ApplyTo(map);
        }
    }
}
