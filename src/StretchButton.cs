/*
 * Adds a stretched mesh to the base button. Size and Mesh are stored on the button and pushed into
 * a NineSliceStretchableControl every frame, in edit mode too, so the MeshFilter shows the
 * stretched copy. Show also sets the enabled flag on the renderer and collider. OnDestroy runs the
 * base teardown and then disposes the generated mesh.
 */
using solnerex.core.events;
using solnerex.core.input.ui.button;
using UnityEngine;

[ExecuteInEditMode]
public class StretchButton : SOLNEREXButton, IFourStateButton, IDWDElement
{
	private NineSliceStretchableControl _control;
	[SerializeField, HideInInspector]
	private Mesh _mesh;
	[SerializeField, HideInInspector]
	private Vector2 _size = Vector2.one;
	
	protected NineSliceStretchableControl control { get { return _control ?? (_control = new NineSliceStretchableControl(transform, Mesh, Size)); } }

	protected override void Start()
	{
		base.Start();

		if (_control == null)
			_control = new NineSliceStretchableControl(transform, Mesh, Size);

		updateShow();
	}
	
	/// <summary>
	/// Reports the control's size, which Update keeps in step with Size.
	/// </summary>
	Vector3 IDWDElement.Size { get { return control.Size; } }
	
	[ExposeProperty]
	public Vector2 Size
	{
		get { return _size; }
		set { if (!Size.Approximately(value)) { _size = value; control.Size = Size; } }
	}
	
	[ExposeProperty]
	public override bool Show
	{
		get { return base.Show; }
		set { if (Show != value) { base.Show = value; updateShow(); } }
	}
	
	private void updateShow()
	{
		GetComponent<Renderer>().enabled = Show;
		GetComponent<Collider>().enabled = Show;
	}
	
	[ExposeProperty]
	public Mesh Mesh
	{
		get { return _mesh; }
		set { if (Mesh != value) { _mesh = value; control.Mesh = Mesh; } }
	}
	
	protected override void OnDestroy()
	{
		base.OnDestroy();

		if (_control != null)
		    _control.Dispose();
		
		if (Application.isPlaying)
		    this.DispatchEvent(new SOLNEREXElementDestroyed());
	}
	
	private void Update()
	{
		control.Mesh = Mesh;
		control.Size = Size;
	}
}
