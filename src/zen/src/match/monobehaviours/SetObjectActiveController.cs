/*
 * Keeps a table of named GameObjects that other components register, so callers can toggle one by
 * key with EnableObject.
 */
using UnityEngine;
using System.Collections.Generic;
using solnerex.core;

namespace zen.src.match.monobehaviours {
  class SetObjectActiveController : MonoBehaviour {
    private Dictionary<string, GameObject> table = new Dictionary<string, GameObject>();

    public void Register(string key, GameObject target) {
      // Dictionary.Add throws on a duplicate key.
      table.Add(key, target);
    }

    public void EnableObject(string key, bool active) {
      if(!table.ContainsKey(key)) {
        // After logging, the indexer still runs, so a missing key also throws
        // KeyNotFoundException.
        UnityEngine.Debug.LogError("Set Active Object Controller Missing Key: " + key);
      }
      table[key].SetActive(active);
    }
  }
}
