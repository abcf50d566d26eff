/*
 * Moves a camera parallel to a ground plane, either by dragging with the primary press or by
 * easing toward a point over time. Every position is clamped to x/z bounds set by ConfigureBounds.
 * A plane point becomes a camera position by adding an offset, measured in Awake, between the
 * camera and the ground point under the view centre. Drags use per-pixel ratios from the same
 * measurement. A drive stops early when a drag begins. Idle sets Animating, which stays set until
 * a later drive finishes.
 */
using UnityEngine;
using solnerex.core.coroutine;
using solnerex.core.input;
using solnerex.core.input.drag;
using solnerex.core.events;
using solnerex.core.input.click;

[RequireComponent(typeof(UnityEngine.Camera))]
[RequireComponent(typeof(Animation))]
public class CampaignCamera : MonoBehaviour
{
	[SerializeField]
	private Transform xzPlane;
	[SerializeField]
	private AnimationClip idle;
	[SerializeField]
	private float defaultVelocity = 300f;
	[SerializeField]
	private float minDriveDistance = 5f;

	[HideInInspector]
	public bool AllowDrag;
	private float minX;
	private float maxX;
	private float minZ;
	private float maxZ;

	private Press dragPress;
	private Vector2 lastPosition;
	private SOLNEREXCoroutine running;

	private Vector3 offset;
	private Vector3 dragXRatio;
	private Vector3 dragYRatio;

	public bool Animating { get; private set; }

	/// <summary>
	/// Each plane-space point is turned into a camera position, and the smallest and largest x and
	/// z become the clamp range. Until this runs, the range fields are all 0.
	/// </summary>
	public void ConfigureBounds(params Vector3[] bounds)
	{
		Vector3 min = VectorUtil.ToV3(float.MaxValue);
		Vector3 max = VectorUtil.ToV3(float.MinValue);

		foreach (Vector3 b in bounds)
		{
			Vector3 c = planeToCameraPoint(b);
			min = Vector3.Min(min, c);
			max = Vector3.Max(max, c);
		}

		minX = min.x;
		minZ = min.z;
		maxX = max.x;
		maxZ = max.z;
	}

	private void Awake()
	{
		// The offset and drag ratios have to exist before any planeToCameraPoint call, so this
		// needs xzPlane assigned in the inspector.
		calculateDragOffsets();
	}

	private void Start()
	{
		xzPlane.AddListener<DragStartedEvent>(handle);
		xzPlane.AddListener<DragEndedEvent>(handle);
	}

	private void OnDestroy()
	{
		xzPlane.RemoveListener<DragStartedEvent>(handle);
		xzPlane.RemoveListener<DragEndedEvent>(handle);
	}

	private void handle(DragStartedEvent evt)
	{
		// Only the primary press can start a drag, and only while AllowDrag is set. lastPosition
		// seeds the first frame's delta.
		if (evt.IsPrimaryPress() && AllowDrag)
		{
			dragPress = evt.Press;
			lastPosition = dragPress.Down.Position;
		}
	}

	private void handle(DragEndedEvent evt)
	{
		// Only the press that started the drag can end it, so other presses ending do not stop it.
		if (dragPress != null && evt.Press == dragPress)
			dragPress = null;
	}

	private void Update()
	{
		// Clearing AllowDrag cancels a drag that is already running.
		if (!AllowDrag)
			dragPress = null;

		if (dragPress == null)
			return;

		drag(dragPress.Current.Position - lastPosition);
		lastPosition = dragPress.Current.Position;
	}

	public void JumpTo(Vector3 planePoint)
	{
		setPosition(planeToCameraPoint(planePoint));
	}

	public void Drive(Vector3 point)
	{
		DriveUsingVelocity(point, defaultVelocity);
	}

	public float NormalizedTime { get; private set; }

	public void DriveUsingDuration(Vector3 point, float duration, string driveSound)
	{
		Vector3 cameraPoint = planeToCameraPoint(point);
		driveCameraUsingDuration(cameraPoint, duration, driveSound);
	}

	private void driveCameraUsingDuration(Vector3 cameraPoint, float duration, string driveSound)
	{
		// Stopping the earlier drive leaves only one coroutine moving the camera.
		if (running != null)
			running.Stop();

		running = new SOLNEREXCoroutine(this, driveUsingDuration(cameraPoint, duration, driveSound));
	}

	private System.Collections.IEnumerator driveUsingDuration(Vector3 point, float duration, string driveSound)
	{
		Animating = true;

		GetComponent<Animation>().Stop();
		NormalizedTime = 0f;
		// A zero duration, or a target within minDriveDistance, skips both the easing and the
		// sound and jumps straight to the target.
		if (duration > 0f)
		{
			Vector3 initialPosition = transform.localPosition;

			if (Vector3.Distance(initialPosition, point) > minDriveDistance)
			{
				if (!string.IsNullOrEmpty(driveSound))
				{
					AudioController.Play(driveSound);
				}

				float startTime = Time.time;
				// The loop ends at the duration or as soon as a drag starts. For example, with a
				// duration of 2, one second in gives NormalizedTime 0.5.
				while (Time.time < (startTime + duration) && dragPress == null)
				{
					yield return null;
					NormalizedTime = Mathf.Clamp01((Time.time - startTime) / duration);
					setPosition(easing(initialPosition, point, NormalizedTime));
				}
			}	
		}
		// NormalizedTime reads 1 even when a drag cut the drive short.
		NormalizedTime = 1f;

		//we could be jumping to position due to multiple coroutines
		if (dragPress == null)
			setPosition(point);

		Animating = false;
	}

	/// <summary>
	/// The duration is distance divided by absolute velocity; for example, 600 units at 300 takes 2
	/// seconds. A velocity of 0 jumps at once.
	/// </summary>
	public void DriveUsingVelocity(Vector3 point, float averageVelocity)
	{
		Vector3 cameraPoint = planeToCameraPoint(point);

		float duration;
		if (averageVelocity == 0f)
		{
			duration = 0f;
		}
		else
		{
			if (averageVelocity < 0f)
				averageVelocity *= -1f;

			duration = Vector3.Distance(cameraPoint, transform.localPosition) / averageVelocity;
		}

		driveCameraUsingDuration(cameraPoint, duration, null);
	}

	/// <summary>
	/// A ray through the viewport centre hits the plane, and the offset is the camera position
	/// minus that hit. Rays one screen pixel to the right and one pixel up give hits which, moved
	/// by the offset and measured from the camera, are the world movement per pixel along screen x
	/// and y.
	/// </summary>
	private void calculateDragOffsets()
	{
		Camera cam = GetComponent<Camera>();
		Plane plane = new Plane(xzPlane.up, xzPlane.position);
		Vector3 point = new Vector3(0.5f, 0.5f, 0f);

		Ray ray = cam.ViewportPointToRay(point);
		float enter;
		plane.Raycast(ray, out enter);
		Vector3 startHit = ray.GetPoint(enter);
		offset = transform.position - startHit;

		//now calculate how the ray changes with respect to xposition
		Vector3 start = cam.ViewportToScreenPoint(point);
		ray = cam.ScreenPointToRay(start + Vector3.right);
		plane.Raycast(ray, out enter);
		Vector3 hit = ray.GetPoint(enter);
		dragXRatio = (hit + offset) - transform.position;

		//now calculate how the position changes in respect to yposition
		ray = cam.ScreenPointToRay(start + Vector3.up);
		plane.Raycast(ray, out enter);
		hit = ray.GetPoint(enter);
		dragYRatio = (hit + offset) - transform.position;
	}

	/// <summary>
	/// The scaled ratios are subtracted, so the ground follows the pointer. For example, a 10-pixel
	/// move right shifts the camera by -10 times dragXRatio.
	/// </summary>
	private void drag(Vector2 delta)
	{
		Vector3 position = transform.localPosition;
		position -= dragXRatio * delta.x;
		position -= dragYRatio * delta.y;

		setPosition(position);
	}

	/// <summary>
	/// Only x and z are clamped, and y passes through. localPosition is assigned only when it
	/// actually changes.
	/// </summary>
	private void setPosition(Vector3 position)
	{
		position.x = Mathf.Clamp(position.x, minX, maxX);
		position.z = Mathf.Clamp(position.z, minZ, maxZ);

		if (transform.localPosition != position)
		{
			transform.localPosition = position;
		}
	}

	private Vector3 planeToCameraPoint(Vector3 point)
	{
		return xzPlane.TransformPoint(point) + offset;
	}

	/// <summary>
	/// Each axis is eased on its own with iTween's easeInOutSine curve.
	/// </summary>
	private Vector3 easing(Vector3 start, Vector3 end, float value)
	{
		var func = iTween.GetEasingFunction(iTween.EaseType.easeInOutSine);
		return new Vector3(
			func(start.x, end.x, value),
			func(start.y, end.y, value),
			func(start.z, end.z, value));
	}

	public void Idle()
	{
		// Animating stays true after the clip plays until a later drive completes.
		Animating = true;
		AnimationUtil.Play(GetComponent<Animation>(), idle, false);
	}
}
