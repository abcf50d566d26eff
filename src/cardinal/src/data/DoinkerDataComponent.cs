using solnerex.core.data.composition;
using UnityEngine;

namespace cardinal.src.data
{
    /// <summary>
    /// The doinker (the pointer a tutorial shows) to put on an item: its prefab and the rotation it
    /// is placed with.
    /// </summary>
    public class DoinkerDataComponent : DataComponent
    {
        public readonly GameObject DoinkerPrefab;
        public readonly Vector3 Rotation;

        public DoinkerDataComponent(GameObject doinkerPrefab, Vector3 rotation)
        {
            this.DoinkerPrefab = doinkerPrefab;
            this.Rotation = rotation;
        }
    }
}
