using UnityEngine;
using solnerex.core.events;

/// <summary>
/// A mesh that shows what a viewport camera sees. Size is the area of content shown, Scroll runs
/// from 0 to 1 on each axis (0 is the left and top edge of the content), and ScrollAreaAnchor
/// places content that is smaller than the viewport.
/// </summary>
public class Viewport : MonoBehaviour {
	private Vector2 _scroll;
	private Vector2 _size;
	private bool _show = true;
	private Material _materialOverride;
	private ViewportCamera _camera;

	public TextAnchor ScrollAreaAnchor;

	protected virtual void Awake() {
	}

	protected virtual void OnDestroy() {
	}

	/// <summary>
	/// The camera whose view this viewport shows; setting it makes this its viewport.
	/// </summary>
	public ViewportCamera Camera {
		get {
			return _camera;
		}
		set {
			_camera = value;
			if (value != null) {
				value.Viewport = this;
			}
		}
	}

	public Mesh Mesh {
		get {
			MeshFilter filter = GetComponent<MeshFilter>();
			return filter != null ? filter.sharedMesh : null;
		}
		set {
			MeshFilter filter = GetComponent<MeshFilter>();
			if (filter != null) {
				filter.sharedMesh = value;
			}
		}
	}

	public Vector2 Scroll {
		get {
			return _scroll;
		}
		set {
			value = new Vector2(Mathf.Clamp01(value.x), Mathf.Clamp01(value.y));
			if (_scroll != value) {
				_scroll = value;
				this.DispatchEvent(new ViewportChanged());
			}
		}
	}

	public Vector2 Size {
		get {
			return _size;
		}
		set {
			if (_size != value) {
				_size = value;
				this.DispatchEvent(new ViewportChanged());
			}
		}
	}

	public bool Show {
		get {
			return _show;
		}
		set {
			_show = value;
			Renderer shown = GetComponent<Renderer>();
			if (shown != null) {
				shown.enabled = value;
			}
		}
	}

	public Material MaterialOverride {
		get {
			return _materialOverride;
		}
		set {
			_materialOverride = value;
			Renderer shown = GetComponent<Renderer>();
			if (value != null && shown != null) {
				shown.material = value;
			}
		}
	}

	/// <summary>
	/// Where a point of the content this viewport's camera sees shows up in the world, on this
	/// viewport's mesh.
	/// </summary>
	public Vector3 GlobalPointToViewportPosition(Vector3 point) {
		Camera camera = _camera.Camera;
		Vector3 screen = camera.WorldToScreenPoint(point);
		Rect pixels = camera.pixelRect;
		Bounds bounds = Mesh.bounds;
		Vector3 local = new Vector3(
			Mathf.Lerp(bounds.min.x, bounds.max.x, (screen.x - pixels.x) / pixels.width),
			Mathf.Lerp(bounds.min.y, bounds.max.y, (screen.y - pixels.y) / pixels.height),
			bounds.center.z);
		return transform.TransformPoint(local);
	}
}
