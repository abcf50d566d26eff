using solnerex.core;
using solnerex.core.layout.itemlist;
using UnityEngine;

/// <summary>
/// Gives every hanger item the same renderer prefab and size, whatever the data or index.
/// </summary>
public class HangerItemProvider : MonoBehaviour, IItemProvider {
    public MonoBounds DefaultBounds;

    private readonly System.Collections.Generic.List<IListItem> renderers = new System.Collections.Generic.List<IListItem>();

    public Bounds PrecalculateItemSize(object data, bool selected, int index) {
        var bounds = DefaultBounds.Bounds;
        return bounds;
    }

    /// <summary>
    /// The starting position is applied before parenting, and parenting keeps it as the local
    /// place, so the item sits at that place within this provider.
    /// </summary>
    public IListItem RequestRenderer(object data, bool selected, int index, LocalTransform startingPosition) {
        var prefab = DefaultBounds;
        var instantiatedUnityComponent = GameObjectUtil.Instantiate(prefab);
        var item = GameObjectUtil.GetMonoInterfaceOrThrow<IListItem>(instantiatedUnityComponent.gameObject);
        item.Data = data;
        item.Index = index;
        item.Selected = selected;
        startingPosition.ApplyToTransform(item.transform);
        item.transform.SetParent(transform, false);
        renderers.Add(item);
        return item;
    }

    /// <summary>
    /// Each renderer is destroyed on release, not reused.
    /// </summary>
    public void ReleaseRenderer(IListItem renderer) {
        renderers.Remove(renderer);
        Destroy(renderer.gameObject);
    }
}
