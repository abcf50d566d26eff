/*
 * Tiles the bar's texture instead of stretching it. Each time the control reports a size change,
 * the material's texture scale is set to the stretched bounds divided by the source bounds. For
 * example, a source 1 wide stretched to 4 gets an x scale of 4.
 */
using solnerex.core.events;
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(BoxCollider))]
public class TileBar : NineSliceStretchable
{
	protected override void Start()
	{
		base.Start();
		control.AddListener<NineSliceStretchableControl.Changed>(updateDisplay);
	}
	
	protected override void OnDestroy()
	{
		control.RemoveListener<NineSliceStretchableControl.Changed>(updateDisplay);
		base.OnDestroy();
	}
	
	protected void updateDisplay()
	{
		if (control.dynamicMesh != null && control.Mesh != null && GetComponent<Renderer>() && GetComponent<Renderer>().material != null)
		{
			var offset = Vector2.zero;

			offset.x = (control.dynamicMesh.bounds.size.x) / Mesh.bounds.size.x;
			offset.y = (control.dynamicMesh.bounds.size.y) / Mesh.bounds.size.y;

			GetComponent<Renderer>().material.mainTextureScale = offset;
		}
	}
}
