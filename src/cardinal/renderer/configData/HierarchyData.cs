using solnerex.core.data.composition;
using UnityEngine;

namespace cardinal.renderer.configData
{
    /// <summary>
    /// Per-entity parent: the transform the entity's rendered object is put under.
    /// </summary>
    public class HierarchyData : DataComponent
    {
        public Transform Parent;

        public HierarchyData()
        {
        }

        public HierarchyData(Transform parent)
        {
            Parent = parent;
        }
    }
}
