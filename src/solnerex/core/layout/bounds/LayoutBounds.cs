using solnerex.core.layout.itemlist;
using UnityEngine;

namespace solnerex.core.layout.bounds
{
    /// <summary>
    /// The layout of this object's list configuration, for the components that fit themselves to
    /// the bounds of its items.
    /// </summary>
    public class LayoutBounds : MonoBehaviour
    {
        public ILayout Layout
        {
            get { return GameObjectUtil.GetMonoInterface<ILayoutConfiguration>(transform).Layout; }
        }
    }
}
