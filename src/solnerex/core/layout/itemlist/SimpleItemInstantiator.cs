/*
 * Item provider that instantiates a new copy of one prefab, parented to this object, for each
 * request and destroys it on release. Issued renderers are tracked in a set, and the item size is
 * read from the prefab's MonoBounds component.
 */
using System.Collections.Generic;

using UnityEngine;

namespace solnerex.core.layout.itemlist
{
    /// <summary>
    /// A basic implementation of a list row/column pair provider that uses a specified prefab.
    /// </summary>
    public class SimpleItemInstantiator : MonoBehaviour, IItemProvider
    {
        public GameObject Prefab;

        #region Private members

        private HashSet<IListItem> renderers = new HashSet<IListItem>();

        #endregion

        #region IItemProvider
        public IListItem RequestRenderer(object data, bool selected, int index, LocalTransform startingPosition)
        {
            GameObject go = GameObjectUtil.Instantiate<GameObject>(Prefab, transform);
            go.SetActive(true);
            IListItem rend = GameObjectUtil.GetMonoInterface<IListItem>(go.transform);
            startingPosition.ApplyToTransform(rend.transform);
            rend.Data = data;
            rend.Index = index;
            rend.Selected = selected;
            renderers.Add(rend);
            return rend;
        }

        public void ReleaseRenderer(IListItem renderer)
        {
            renderers.Remove(renderer);
            // Unity defers Destroy until the end of the frame, so the object lingers briefly after
            // release.
            Destroy(renderer.gameObject);
        }

        public Bounds PrecalculateItemSize(object data, bool selected, int index)
        {
            MonoBounds boundingBox = Prefab.GetComponent<MonoBounds>();
            // Data, selection and index do not affect the size. Without a MonoBounds on the
            // prefab, the result is an empty Bounds at the origin.
            return (boundingBox != null) ? boundingBox.Bounds : new Bounds();
        }
        #endregion
    }
}
