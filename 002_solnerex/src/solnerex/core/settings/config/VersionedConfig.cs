using System.Collections.Generic;
using System.IO;

namespace solnerex.core.settings.config {
    /// <summary>
    /// The settings of one config file, read once when created: a "key=value" pair a line, the
    /// value kept as text. A missing file gives an empty config, so every definition falls back to
    /// its default.
    /// </summary>
    public class VersionedConfig : VersionedModel, IVersionedConfig {
        private readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public VersionedConfig(string directory, string filename) {
            var path = Path.Combine(directory ?? string.Empty, filename);
            if (!File.Exists(path)) {
                return;
            }

            foreach (var line in File.ReadAllLines(path)) {
                var split = line.IndexOf('=');
                if (split > 0) {
                    values[line.Substring(0, split).Trim()] = line.Substring(split + 1).Trim();
                }
            }
        }

        public bool Get(string key, out string value) {
            return values.TryGetValue(key, out value);
        }
    }
}
