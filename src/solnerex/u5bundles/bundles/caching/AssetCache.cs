/*
 * Maps request keys to loaded Unity objects and keeps AssetRefCounter in step. Each stored object
 * holds one counted reference, taken in Add and released in Remove or Clear.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace solnerex.u5bundles.bundles.caching
{
  public class AssetCache : IEnumerable<KeyValuePair<string, Object>>
  {
    private readonly Dictionary<string, Object> stringToObject = new Dictionary<string, Object>();

    public int Count
    {
      get { return stringToObject.Count; }
    }

    public bool Contains(string assetRequest)
    {
      return stringToObject.ContainsKey(assetRequest);
    }

    /// <summary>
    /// Dictionary.Add throws on a duplicate key before any reference is counted.
    /// </summary>
    public void Add(string key, Object obj)
    {
      stringToObject.Add(key, obj);
      AssetRefCounter.AddReference(obj);
    }

    /// <summary>
    /// Remove and Get throw KeyNotFoundException for an unknown key.
    /// </summary>
    public void Remove(string key)
    {
      var obj = stringToObject[key];
      stringToObject.Remove(key);
      AssetRefCounter.RemoveReference(obj);
    }

    public Object Get(string key)
    {
      return stringToObject[key];
    }

    public void Clear()
    {
      foreach(var entry in stringToObject)
      {
        AssetRefCounter.RemoveReference(entry.Value);
      }
      stringToObject.Clear();
    }

    /// <summary>
    /// Returning the dictionary's struct enumerator lets foreach over an AssetCache run without
    /// allocating one.
    /// </summary>
    public Dictionary<string, Object>.Enumerator GetEnumerator()
    {
      return stringToObject.GetEnumerator();
    }

    IEnumerator<KeyValuePair<string, Object>> IEnumerable<KeyValuePair<string, Object>>.GetEnumerator()
    {
      return GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }
  }
}
