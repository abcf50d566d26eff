using System.Collections.Generic;
using UnityEngine;

namespace solnerex.core.layout.itemlist
{
    /// <summary>
    /// A basic lib to instantiate item list prefabs. This is just a starting point, you might construct a more complex system (like a pool) if you need to.
    /// <para>Checks to see if its model is dirty every lateUpdate and does a list update if the dirty flag is raised.
    /// <para>Uses another class to find a prefab for a given datum.
    /// </summary>
    [RequireComponent(typeof (ItemList))]
    [RequireComponent(typeof (IItemProvider))]
    public class ItemListBasicInstantiator : VersionedView<ItemList>
    {
        #region Member variables
        /// <summary>
        /// Resolved in Awake from a component on the same transform, which RequireComponent
        /// guarantees.
        /// </summary>
        private IItemProvider provider;
        private readonly List<IListItem> currentItems = new List<IListItem>();
        #endregion

        #region MonoBehaviour

        private void Awake()
        {
            Model = GetComponent<ItemList>();
            provider = GameObjectUtil.GetMonoInterface<IItemProvider>(transform);
        }

        #endregion

        protected override void dirtyUpdate()
        {
            // Every renderer is released and rebuilt on each dirty update, even when most of the
            // data is unchanged.
            foreach (IListItem item in currentItems)
                provider.ReleaseRenderer(item);
            
            currentItems.Clear();

            // Renderers are requested in data order, so each renderer's index matches its position
            // in Model.Data.
            for (int i = 0; i < Model.Data.Count; i++)
                currentItems.Add(
                    provider.RequestRenderer(
                        Model.Data[i],
                        Model.Selection.IsSelected(Model.Data[i]),
                        i,
                        LocalTransform.IdentityTransform
                    )
                );
        }
    }
}
