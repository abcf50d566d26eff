/*
 * Holds the settings for drawing an arc-shaped arrow: curve height, width, point count, tail and
 * head materials, an arrow-head texture and the mesh data it needs. The exposed setters clamp
 * their input, while the materials and texture can only be assigned through serialization.
 */
using solnerex.core.input;
using solnerex.core.layout;
using UnityEngine;

public class ArcArrowTemplate : MonoBehaviour
{
	public enum MeshRequirement
	{
		NONE = 0,
		Normals = 1,
		Tangents = 2
	}

	[SerializeField] [HideInInspector] private float _CurveHeight = 0.1f;
	[SerializeField] [HideInInspector] private int _Width = 32;
	[SerializeField] [HideInInspector] private int _PointCount = 6;

	[SerializeField] private Material _TailMaterial = null;
	[SerializeField] private Material _HeadMaterial = null;
	[SerializeField] private Texture2D _ArrowHead = null;
	[SerializeField] [HideInInspector] private MeshRequirement _MeshRequirements = MeshRequirement.NONE;

	[ExposeProperty]
	public float CurveHeight
	{
		get { return _CurveHeight; }
		// A negative height clamps to zero, so setting -0.5 stores 0.
		set { _CurveHeight = Mathf.Max(value, 0); }
	}

	[ExposeProperty]
	public int Width
	{
		get { return _Width; }
		// Width never drops below 1, so setting 0 stores 1.
		set { _Width = Mathf.Max(value, 1); }
	}

	[ExposeProperty]
	public int PointCount
	{
		get { return _PointCount; }
		// An arc needs two ends, so setting 1 stores 2.
		set { _PointCount = Mathf.Max(value, 2); }
	}

	public Material TailMaterial { get { return _TailMaterial; } }
	public Material HeadMaterial { get { return _HeadMaterial; } }
	public Texture2D ArrowHead { get { return _ArrowHead; } }

	[ExposeProperty]
	public MeshRequirement MeshRequirements
	{
		get { return _MeshRequirements; }
		set { _MeshRequirements = value; }
	}
}
