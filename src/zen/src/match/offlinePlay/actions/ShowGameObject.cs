/*
 * Sets a named scene object active or inactive, and undo sets it to the opposite state. Lookup
 * first uses GameObject.Find, which finds only active objects, then scans every loaded GameObject.
 * A null result comes back when nothing matches.
 */
using UnityEngine;
using offlinePlay.offlineActions;
using offlinePlay.offlineContext;
using System.Collections.Generic;

namespace zen.src.match.offlinePlay.actions
{
    public class ShowGameObject : OfflineAction
    {
        private string id;
        private bool active;
        public ShowGameObject(string id, bool active)
        {
            this.id = id;
            this.active = active;
        }

        public override IEnumerable<OfflineAction> execute()
        {
            // The name must match an object in a loaded scene; inactive objects are found as well.
            var go = findObject();
            go.SetActive(active);
            yield break;
        }

        protected override IEnumerable<OfflineAction> undo(OfflineContext context)
        {
            var go = findObject();
            // Sets the opposite of active rather than the earlier state: an object already active
            // stays inactive after undoing a show.
            go.SetActive(!active);
            yield break;
        }

        private GameObject findObject()
        {
            var found = GameObject.Find(id);
            if (found != null) return found;
            foreach (var candidate in Resources.FindObjectsOfTypeAll<GameObject>())
            {
                // A valid scene excludes prefabs and other assets loaded in memory.
                if (candidate.name == id && candidate.scene.IsValid()) return candidate;
            }
            return null;
        }
    }
}
