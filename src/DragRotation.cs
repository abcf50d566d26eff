using UnityEngine;

/// <summary>
/// Tilts a dragged object toward the way the pointer moves, easing back upright when it stops.
/// </summary>
public class DragRotation : MonoBehaviour
{
	[SerializeField]
	private float degreesPerPixel = 0.5f;

	[SerializeField]
	private float maxDegrees = 25f;

	// How fast the tilt follows the pointer's motion, per second.
	[SerializeField]
	private float smoothing = 10f;

	private Vector3 lastPosition;

	private Vector2 tilt;

	public bool Enabled { get; set; }

	public void StartDrag(Vector3 mousePosition)
	{
		lastPosition = mousePosition;
		tilt = Vector2.zero;
	}

	/// <summary>
	/// The rotation for the pointer now at mousePosition; called once a frame while dragging.
	/// </summary>
	public Quaternion PositionToRotation(Vector3 mousePosition)
	{
		if (!Enabled)
		{
			return Quaternion.identity;
		}
		Vector3 delta = mousePosition - lastPosition;
		lastPosition = mousePosition;

		// Moving right leans the top right (around z); moving up leans it away (around x).
		Vector2 target = new Vector2(Mathf.Clamp(delta.y * degreesPerPixel, -maxDegrees, maxDegrees),
			Mathf.Clamp(-delta.x * degreesPerPixel, -maxDegrees, maxDegrees));
		float t = smoothing * Time.deltaTime;
		tilt = new Vector2(Mathf.Lerp(tilt.x, target.x, t), Mathf.Lerp(tilt.y, target.y, t));
		return Quaternion.Euler(new Vector3(tilt.x, 0f, tilt.y));
	}
}
