/*
 * Builds a copy of a source mesh and moves its vertices outward so the mesh matches a requested 2D
 * size, while any vertex at zero on an axis stays where it is. Setting Mesh makes a fresh copy,
 * assigns it to the MeshFilter and reshapes it. Setting Size reshapes the existing copy, resizes
 * any BoxCollider and, in play mode, dispatches Changed. Any MeshCollider on the object is kept
 * pointing at the copy. Owners call Dispose to destroy the copy.
 */
using solnerex.core.events;
using System;
using UnityEngine;

/// <summary>
/// Controls a <see cref="NineSliceStretchableControl.dynamicMesh">generated <see cref="Mesh"/></see> that mimics <see cref="NineSliceStretchableControl.Mesh"/>,
/// but can be stretched arbitrarily (excluding the edges of the mesh) without distorting the edges. 
/// </summary>
public class NineSliceStretchableControl : IDWDElement, IDisposable, IGameObject
{
	private readonly Transform _transform;
	private Mesh _mesh, _dynamicMesh;
	private Vector2 _size = Vector2.one;
	
	public NineSliceStretchableControl(Transform transform, Mesh mesh, Vector2 size)
	{
		_transform = transform;
		_size = size;
		_mesh = mesh;
		updateBoxCollider();
		updateMesh();
	}
	
	public Transform transform { get { return _transform; } }
	public GameObject gameObject { get { return transform.gameObject; } }
	
	public void Dispose()
	{
		if (_dynamicMesh != null)
		    GameObjectUtil.Destroy(_dynamicMesh);
	}

	Vector3 IDWDElement.Size { get { var temp = this.Size; return new Vector3(temp.x, temp.y, 0); } }
	
	public virtual Vector2 Size
	{
		get { return _size; }
		set { if (_size != value) { _size = value; updateBoxCollider(); updateDisplay(); if (Application.isPlaying) transform.DispatchEvent(new Changed(this)); } }
	}
	
	public Mesh Mesh
	{
		get { return _mesh; }
		set { if (_mesh != value) { _mesh = value; updateMesh(); } }
	}
	
	/// <summary>
	/// Rebuilds the copy on demand when it is missing but a source mesh exists, so this returns
	/// null only when Mesh is null.
	/// </summary>
	public Mesh dynamicMesh { get { if (_dynamicMesh == null && Mesh != null) updateMesh(); return _dynamicMesh; } }
	
	private void updateMesh()
	{
		var meshFilter = gameObject.GetComponentOrThrow<MeshFilter>();
		
		if (Mesh != null)
			_dynamicMesh = UnityEngine.Object.Instantiate(Mesh);
		else
		    _dynamicMesh = null;
		
		meshFilter.sharedMesh = _dynamicMesh;
		updateDisplay();
		updateMeshCollider();
	}
	
	protected virtual void updateDisplay()
	{
		if (dynamicMesh != null)
		{
			// Each side grows by half the difference between the requested size and the source
			// size. For example, a source 2 wide with Size.x 6 gives extra.x 2, so a vertex at 1
			// moves to 3 and one at -1 moves to -3. A smaller Size gives a negative extra, which
			// pulls vertices inward.
			var extra = new Vector2((this.Size.x - this.Mesh.bounds.size.x) / 2, (this.Size.y - this.Mesh.bounds.size.y) / 2);
			// Vertices always come from the source mesh, so repeated resizes never compound.
			var verts = new Vector3[this.Mesh.vertices.Length];
			this.Mesh.vertices.CopyTo(verts, 0);
			for (int i = 0; i < verts.Length; i++)
			{
				var v = verts[i];
	
				if (v.x > 0)
				    v.x += extra.x;
				else if (v.x < 0)
				    v.x -= extra.x;
	
				if (v.y > 0)
				    v.y += extra.y;
				else if (v.y < 0)
				    v.y -= extra.y;
				
				verts[i] = v;
			}

			dynamicMesh.vertices = verts;
			dynamicMesh.RecalculateBounds();
			dynamicMesh.RecalculateNormals();
			dynamicMesh.name = this.Mesh.name + this.Size.ToString();
			updateMeshCollider();
		}
	}
	
	private void updateMeshCollider()
	{
		var mc = this.gameObject.GetComponent<MeshCollider>();
		if (mc != null) mc.sharedMesh = dynamicMesh;
	}
	
	private void updateBoxCollider()
	{
		var bc = this.gameObject.GetComponent<BoxCollider>();
		if (bc != null) bc.size = Size;
	}
	
	public class Changed : SOLNEREXElementChanged
	{
		public Changed(IDWDElement element) : base(element)
		{
		}
	}
}
