using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace solnerex.core.settings.config
{
    /// <summary>
    /// A config file of "key=value" lines; blank lines and lines starting with '#' are skipped. A
    /// missing file is an empty config, so every definition reads its default.
    /// </summary>
    public class VersionedConfig : VersionedModel, IVersionedConfig
    {
        readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public VersionedConfig(string directory, string filename)
        {
            string path = Path.Combine(directory, filename);
            if (!File.Exists(path))
            {
                Debug.LogWarning("No config at " + path + "; defaults are used.");
                return;
            }

            foreach (string line in File.ReadAllLines(path))
            {
                string trimmed = line.Trim();
                int split = trimmed.IndexOf('=');
                if (trimmed.Length == 0 || trimmed[0] == '#' || split <= 0)
                {
                    continue;
                }

                values[trimmed.Substring(0, split).Trim()] = trimmed.Substring(split + 1).Trim();
            }
        }

        public bool Get(string key, out string value)
        {
            return values.TryGetValue(key, out value);
        }
    }
}
