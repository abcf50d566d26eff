using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The layout of the card being dragged: one place, under the pointer, relative to the drag
/// area's transform, tilted by the DragRotation as the pointer moves.
/// </summary>
public class ClickAndDragHand
{
	private readonly Transform parent;

	private readonly DragRotation rotation;

	private readonly List<LocalTransform> transforms = new List<LocalTransform>(1);

	// Where the pointer holds the card, from the card's centre, at the card's unscaled size.
	private Vector3 cursorLocalOffset;

	private bool dragging;

	public Camera DragCamera { get; set; }

	public float DraggedScale { get; set; }

	/// <summary>
	/// The pointer's screen position; set each frame before Transforms is read.
	/// </summary>
	public Vector3 MousePosition { get; set; }

	public ClickAndDragHand(Transform parent, DragRotation rotation)
	{
		this.parent = parent;
		this.rotation = rotation;
		DraggedScale = 1f;
	}

	public void StartDrag(Bounds cardBounds, Vector3 cursorLocalOffset, Vector2 cursorStart)
	{
		// The grip is kept within the card, so a press on its edge never leaves the card off the pointer.
		this.cursorLocalOffset = new Vector3(
			Mathf.Clamp(cursorLocalOffset.x, -cardBounds.extents.x, cardBounds.extents.x),
			Mathf.Clamp(cursorLocalOffset.y, -cardBounds.extents.y, cardBounds.extents.y),
			Mathf.Clamp(cursorLocalOffset.z, -cardBounds.extents.z, cardBounds.extents.z));
		MousePosition = cursorStart;
		rotation.Enabled = true;
		rotation.StartDrag(cursorStart);
		dragging = true;
	}

	public void EndDrag()
	{
		rotation.Enabled = false;
		dragging = false;
	}

	/// <summary>
	/// The dragged card's place (a single entry), or none when nothing is dragged.
	/// </summary>
	public IList<LocalTransform> Transforms
	{
		get
		{
			transforms.Clear();
			if (dragging)
			{
				// The pointer is taken onto the plane at the drag area's depth.
				float depth = DragCamera.WorldToScreenPoint(parent.position).z;
				Vector3 world = DragCamera.ScreenToWorldPoint(new Vector3(MousePosition.x, MousePosition.y, depth));
				Quaternion tilt = rotation.PositionToRotation(MousePosition);
				Vector3 scale = Vector3.one * DraggedScale;
				Vector3 local = parent.InverseTransformPoint(world) - tilt * (cursorLocalOffset * DraggedScale);
				transforms.Add(new LocalTransform(local, scale, tilt));
			}
			return transforms;
		}
	}
}
