/*
 * Merges a list of precached bundle file names and a list of loaded ones into a read-only list of
 * entries, sorted by bundle name. Parse splits each item into a name and a trailing version
 * number, then finds or creates the entry for that name and sets the matching version. A name
 * found in only one list keeps null for the other version.
 */
using System;
using System.Collections.Generic;
using solnerex.core.data.readonlyWrappers;
using System.Linq;

namespace solnerex.core.U5bundles.bundlemanager
{
  public class LoadedBundleInfo : ReadOnlyList<LoadedBundleInfo.Entry>
  {
    private const string FILE_TYPE = ".unity3D";
    private const int ZeroValue = 48;

    private LoadedBundleInfo(List<Entry> source)
      : base(source)
    {}

    /// <summary>
    /// Entry is a struct, so each changed copy must be written back into map. A repeated name in
    /// the same list overwrites the earlier version.
    /// </summary>
    public static LoadedBundleInfo Parse(IEnumerable<string> precached, IEnumerable<string> loaded)
    {
      var map = new Dictionary<string, Entry>();
      foreach(var item in precached)
      {
        string name;
        int version;
        parse(item, out name, out version);
        Entry entry = getEntry(map, name);
        entry.PrecachedVersion = version;
        map[name] = entry;
      }
      foreach(string item in loaded)
      {
        string name;
        int version;
        parse(item, out name, out version);
        Entry entry = getEntry(map, name);
        entry.LoadedVersion = version;
        map[name] = entry;
      }
      return new LoadedBundleInfo(map.Values.OrderBy(entry => entry.BundleName).ToList());
    }

    /// <summary>
    /// Reads the version backwards, starting at the character just before the extension. For
    /// "ui_12.unity3D", fileEnd points at '2', which gives version 2, then 2 + 1*10 = 12. The '_'
    /// stops the loop, and name becomes "ui" because the Substring also drops that one separator
    /// character. A name with no digit before the extension throws.
    /// </summary>
    private static void parse(string item, out string name, out int version)
    {
      if(!item.EndsWith(FILE_TYPE, StringComparison.OrdinalIgnoreCase))
      {
        throw new ArgumentException(string.Format("{0} does not end with {1}", item, FILE_TYPE));
      }
      version = 0;
      int fileEnd = item.Length - 1 - FILE_TYPE.Length;
      int digits = 0;
      bool foundFirstDigit = false;
      while (true)
      {
        int i = fileEnd - digits; //should be the last digit, or the preceding character.
        if (i < 0)
        {
          foundFirstDigit = true;
        }
        else
        {
          int val;
          if (tryCharToIntValue(item[i], out val))
          {
            for (int j = 0; j < digits; j++)
            {
              val *= 10;
            }
            version += val;
            digits++;
          }
          else
          {
            if (digits == 0)
            {
              throw new ArgumentException(string.Format("{0} does not contain a version!", item));
            }
            foundFirstDigit = true;
          }
        }
        if (foundFirstDigit)
        {
          name = item.Substring(0, item.Length - FILE_TYPE.Length - digits - 1);
          break;
        }
      }
    }

    /// <summary>
    /// Subtracting ZeroValue, the character code of '0', maps '0' to '9' onto 0 to 9; any other
    /// character gives false.
    /// </summary>
    private static bool tryCharToIntValue(char c, out int cVal)
    {
      cVal = Convert.ToInt32(c) - ZeroValue;
      return !(cVal < 0 || cVal > 9);
    }

    private static Entry getEntry(Dictionary<string, Entry> map, string name)
    {
      Entry entry;
      if(!map.TryGetValue(name, out entry))
      {
        entry.BundleName = name;
      }
      return entry;
    }

    public struct Entry
    {
      public string BundleName;
      public int? PrecachedVersion;
      public int? LoadedVersion;
    }
  }
}
