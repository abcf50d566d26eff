using UnityEngine;
using offlinePlay.offlineActions;
using offlinePlay.offlineContext;
using System.Collections.Generic;

namespace zen.src.match.offlinePlay.actions
{
    /// <summary>
    /// Sets a scene object's active state by name; undo applies the opposite state.
    /// </summary>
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
            // The name must match an active object in the scene, since GameObject.Find does not
            // return inactive objects.
            var go = GameObject.Find(id);
            go.SetActive(active);
            yield break;
        }

        protected override IEnumerable<OfflineAction> undo(OfflineContext context)
        {
            var go = GameObject.Find(id);
            go.SetActive(!active);
            yield break;
        }
    }
}
