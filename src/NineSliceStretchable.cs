/*
 * Keeps a source Mesh, a 2D size and a show flag in serialized fields and passes them to a
 * NineSliceStretchableControl, which builds the stretched copy on this object's MeshFilter. The
 * control is created in Start, or lazily the first time control is read. Update pushes Size and
 * Mesh into it every frame, so changes made directly to the fields still reach it. Show activates
 * or deactivates the whole GameObject. OnDestroy disposes the control's generated mesh and, in
 * play mode, dispatches SOLNEREXElementDestroyed.
 */
using solnerex.core.events;
using System.Diagnostics;
using UnityEngine;

/// <summary>
/// Draws a <see cref="NineSliceStretchableControl.dynamicMesh">generated <see cref="Mesh"/></see> that mimics <see cref="NineSliceStretchableControl.Mesh"/>,
/// but can be stretched arbitrarily (excluding the edges of the mesh) without distorting the edges. 
/// </summary>
[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class NineSliceStretchable : MonoBehaviour, IHideable, IDWDSizableElement
{
	private NineSliceStretchableControl _control;
	[SerializeField, HideInInspector]
	private Mesh _mesh;
	[SerializeField, HideInInspector]
	private Vector2 _size = Vector2.one;
	[SerializeField, HideInInspector]
	private bool _show = true;
	
	protected virtual void Start()
	{
		_control = new NineSliceStretchableControl(transform, Mesh, Size);
		updateShow();
	}
	
	/// <summary>
	/// Creating the control on first read lets Size or Mesh be set before Start has run.
	/// </summary>
	protected NineSliceStretchableControl control { get { return _control ?? (_control = new NineSliceStretchableControl(transform, Mesh, Size)); } }

	Vector3 IDWDElement.Size { get { return Size; } }
	Vector3 IDWDSizableElement.Size
	{
		get { return Size; }
		set { Size = value; }
	}
	
	[ExposeProperty]
	public Vector2 Size
	{
		get { return _size; }
		// The control receives Size even when it did not change, because the control's own setter
		// ignores equal values.
		set { if (!Size.Approximately(value)) _size = value; control.Size = Size;  }
	}
	
	protected virtual void OnDestroy()
	{
		if (_control != null)
		    _control.Dispose();
		
		if (Application.isPlaying)
		    this.DispatchEvent(new SOLNEREXElementDestroyed());
	}
	
	[ExposeProperty]
	public Mesh Mesh
	{
		get { return _mesh; }
		set { if (Mesh != value) _mesh = value; control.Mesh = Mesh; }
	}
	
	[ExposeProperty]
	public bool Show
	{
		get { return _show; }
		set { if (_show != value) { _show = value; updateShow(); } }
	}
	
	private void updateShow()
	{
		gameObject.SetActive(Show);
	}
	
	private void Update()
	{
		control.Size = Size;
		control.Mesh = Mesh;
	}

	
	[Conditional("UNITY_EDITOR")]
	protected virtual void OnDrawGizmosSelected()
	{
		this.DrawWireCube(Color.blue);
	}
	
	GameObject IGameObject.gameObject { get { return gameObject; } }
	Transform IGameObject.transform { get { return transform; } }
}
