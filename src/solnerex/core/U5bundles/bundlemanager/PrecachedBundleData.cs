/*
 * Reads the text asset "bundle-data" from Resources and yields its non-empty lines one at a time,
 * or nothing if the asset is missing. The iterator is lazy, so the asset is read only when
 * enumerated.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace solnerex.core.U5bundles.bundlemanager
{
  public static class PrecachedBundleData
  {
    public static IEnumerable<string> GetBundleData()
    {
      return GetBundleData(Resources.Load<TextAsset>("bundle-data"));
    }

    public static IEnumerable<string> GetBundleData(TextAsset bundleData)
    {
      if(bundleData != null)
      {
        using(var reader = new StringReader(bundleData.text))
        {
          for(string line = reader.ReadLine(); line != null; line = reader.ReadLine())
          {
            if(line.Length > 0)
            {
              yield return line;
            }
          }
        }
      }
    }
  }
}
