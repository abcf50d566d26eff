/*
 * Save request that writes several keys at once, overwriting keys already present and leaving
 * other keys in the map as they are.
 */
using System.Collections;
using System.Collections.Generic;

namespace solnerex.core.settings.serverSettings.save
{
    public class SaveMany : SaveRequest
    {
        private readonly Dictionary<int, int> pairs;

        public SaveMany(IEnumerable<KeyValuePair<int, int>> pairs)
        {
            this.pairs = new Dictionary<int, int>(IntComparer.Comparer);
            // Pairs are copied at construction; with a repeated key the last value wins.
            foreach (var pair in pairs)
            {
                this.pairs[pair.Key] = pair.Value;
            }
        }

        public SaveMany(IDictionary<int, int> pairs)
        {
            // Copies the dictionary so later changes to the caller's copy do not affect the
            // request.
            this.pairs = new Dictionary<int, int>(pairs, IntComparer.Comparer);
        }

        public override void ApplyTo(IDictionary<int, int> map)
        {
            foreach (var pair in pairs)
            {
                map[pair.Key] = pair.Value;
            }
        }
    }
}
