using UnityEngine;

/// <summary>
/// This is for making sure that the layer used to Raycast stays in sync with the layer of the CardScrollList.
/// <para/>This should only be used on the FBListItemMarkers in each UpdatingListItem
/// </summary>
public class InheritParentLayer : MonoBehaviour
{
    private void Update()
    {
        // Runs every frame so the layer follows the parent even when the parent's layer is changed
        // later.
        if (this.transform.parent != null && this.gameObject.layer != this.transform.parent.gameObject.layer)
        {
            this.gameObject.layer = this.transform.parent.gameObject.layer;
        }
    }
}
