using UnityEngine;

namespace solnerex.core.layout.itemlist
{
    /// <summary>
    /// Bounds set by hand on the object, in its own space.
    /// </summary>
    public class SimpleBounds : MonoBounds
    {
        [SerializeField]
        private Bounds bounds;

        public override Bounds Bounds
        {
            get { return bounds; }
        }
    }
}
