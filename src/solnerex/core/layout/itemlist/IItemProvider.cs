/*
 * Contract that sizes an item before rendering, then lends and takes back IListItem renderers,
 * each keyed by data, selection and index.
 */
using UnityEngine;

namespace solnerex.core.layout.itemlist
{
    public interface IItemProvider
    {
        Bounds PrecalculateItemSize(object data, bool selected, int index);
        IListItem RequestRenderer(object data, bool selected, int index, LocalTransform startingPosition);
        void ReleaseRenderer(IListItem renderer);
    }
}
