using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace solnerex.core.U5bundles.bundlemanager
{
  /// <summary>
  /// The engine's store of downloaded bundles. It remembers the bundle names it was last cleaned
  /// against, so that bundles a newer manifest no longer names can be dropped.
  /// </summary>
  public static class BundleCache
  {
    private const string NamesKey = "BundleCache.names";

    /// <summary>
    /// Removes every cached bundle.
    /// </summary>
    public static bool CleanCache()
    {
      PlayerPrefs.DeleteKey(NamesKey);
      PlayerPrefs.Save();
      return Caching.CleanCache();
    }

    /// <summary>
    /// Removes the cached bundles that are not among bundleNames; with all set, every cached
    /// bundle.
    /// </summary>
    public static bool CleanCache(IEnumerable<string> bundleNames, bool all)
    {
      if(all)
      {
        return CleanCache();
      }
      var current = new HashSet<string>(bundleNames);
      bool cleaned = true;
      string previous = PlayerPrefs.GetString(NamesKey, string.Empty);
      foreach(string name in previous.Split('\n').Where(n => n.Length > 0 && !current.Contains(n)))
      {
        cleaned &= Caching.ClearAllCachedVersions(name);
      }
      PlayerPrefs.SetString(NamesKey, string.Join("\n", current.ToArray()));
      PlayerPrefs.Save();
      return cleaned;
    }
  }
}
