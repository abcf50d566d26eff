using UnityEngine;

using cardinal.src;

using solnerex.core.data;
using solnerex.core.layout.itemlist;

/// <summary>
/// The base class for MozHangers.
/// </summary>
[RequireComponent(typeof(MonoBounds))]
public abstract class MozBaseHanger : VersionedItemRenderer<IMozHangerModel>, IListItem
{
    /// <summary>
    /// MozBaseHangers should NOT have a visible MonoBehaviour in the inspector panel.
    /// </summary>
    protected MozBaseHanger()
    {
    }

    /// <summary>
    /// Unity method.
    /// <para/>This sets the layer of this hanger on all of its children.
    /// </summary>
    protected virtual void Start()
    {
        // Copies this object's layer onto its children, so raycasts and rendering use the same
        // layer as the hanger root.
        GameObjectUtil.SetLayerRecursively(this.gameObject, this.gameObject.layer);
    }

    #region VersionedItemRenderer Members
    object IListItem.Data
    {
        get
        {
            return this.Data;
        }
        set
        {
            // The cast throws for any value that is not an IMozHangerModel.
            this.Data = (IMozHangerModel)value;
        }
    }
    #endregion
}
