using System.Collections.Generic;
using System.Linq;
using solnerex.core.events;
using UnityEngine;

/// <summary>
/// Each frame finds what lies under the mouse through every camera and turns button presses and
/// releases into mouse events on the objects hit.
/// </summary>
public class MouseManager : MonoBehaviour, IGameManager
{
	/// <summary>
	/// Dispatched on the manager for every button press or release.
	/// </summary>
	public class MouseButtonEvent : SOLNEREXEvent
	{
		public readonly MouseButton Button;

		public readonly bool Down;

		public MouseButtonEvent(MouseButton button, bool down)
		{
			Button = button;
			Down = down;
		}
	}

	/// <summary>
	/// The hits under the mouse this frame, nearest first.
	/// </summary>
	public class Collisions
	{
		public readonly List<CameraRaycastHit> Data = new List<CameraRaycastHit>();
	}

	public static MouseManager Instance { get { return GameManagers.GetMgr<MouseManager>(); } }

	public static readonly Collisions CurrentCollisions = new Collisions();

	/// <summary>
	/// The object nearest under the mouse and its ancestors, from the object up.
	/// </summary>
	public static IEnumerable<GameObject> VisualHierarchy
	{
		get
		{
			for (Transform t = CurrentCollisions.Data.Count > 0 ? CurrentCollisions.Data[0].Hit.transform : null; t != null; t = t.parent)
			{
				yield return t.gameObject;
			}
		}
	}

	/// <summary>
	/// Seconds within which a second click on the same object counts as a double click.
	/// </summary>
	public static float DoubleClickDuration = 0.3f;

	private readonly Dictionary<MouseButton, Transform> pressed = new Dictionary<MouseButton, Transform>();

	private Transform lastOver;

	private Transform lastClicked;

	private float lastClickTime = float.NaN;

	void Update()
	{
		CurrentCollisions.Data.Clear();
		foreach (Camera cam in FindObjectsOfType<Camera>().Where(c => c.isActiveAndEnabled))
		{
			Ray ray = cam.ScreenPointToRay(Input.mousePosition);
			foreach (RaycastHit hit in Physics.RaycastAll(ray))
			{
				CurrentCollisions.Data.Add(new CameraRaycastHit(cam, hit));
			}
		}
		CurrentCollisions.Data.Sort((a, b) => a.Hit.distance.CompareTo(b.Hit.distance));

		Transform over = CurrentCollisions.Data.Count > 0 ? CurrentCollisions.Data[0].Hit.transform : null;
		if (over != lastOver)
		{
			if (lastOver != null)
			{
				lastOver.DispatchEvent(new MouseExitedEvent(lastOver));
			}
			lastOver = over;
			if (over != null)
			{
				over.DispatchEvent(new MouseEnteredEvent(over));
			}
		}
		foreach (MouseButton button in new[] { MouseButton.LEFT, MouseButton.RIGHT, MouseButton.MIDDLE })
		{
			if (Input.GetMouseButtonDown((int)button))
			{
				pressed[button] = over;
				if (over != null)
				{
					over.DispatchEvent(new MouseDownEvent(over, button));
				}
				this.DispatchEvent(new MouseButtonEvent(button, true));
			}
			if (Input.GetMouseButtonUp((int)button))
			{
				// The release goes to the object the press went to, wherever the mouse is now.
				Transform target;
				if (pressed.TryGetValue(button, out target) && target != null)
				{
					// Released over the object it went down on: a click, or a double click when the
					// same object was clicked within DoubleClickDuration.
					if (target != over)
					{
						target.DispatchEvent(new MouseUpEvent(target, button));
					}
					else if (target == lastClicked && Time.unscaledTime < lastClickTime + DoubleClickDuration)
					{
						target.DispatchEvent(new DoubleClickEvent(target, button));
						lastClicked = null;
					}
					else
					{
						target.DispatchEvent(new MouseClickEvent(target, button));
						lastClicked = target;
						lastClickTime = Time.unscaledTime;
					}
				}
				pressed.Remove(button);
				this.DispatchEvent(new MouseButtonEvent(button, false));
			}
		}
	}
}
