/*
 * Moves this object to follow the pointer while a primary-button drag is active on it. A
 * DragStartedEvent fixes a horizontal plane shifted planeYOffset on Y from the object and a
 * DragEndedEvent returns to IDLE. While dragging, Update casts a ray each frame from the parent
 * camera through the mouse onto that plane.
 */
using cardinal.src.openpack;
using solnerex.core.events;
using solnerex.core.input;
using solnerex.core.input.click;
using solnerex.core.input.drag;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.social.ui
{
	[RequireComponent(typeof(BoxCollider))]
	public class SocialChatDragController : MonoBehaviour
	{
		[SerializeField]
		private float planeYOffset = -540f;

		private Camera dragCamera;

		private Plane dragPlane;

		private Vector3 colliderOffset;

		private PackDragManager.DragState currentDragState;

		private bool isDragging { get { return currentDragState != PackDragManager.DragState.IDLE; } }

		private void Start()
		{
			Vector3 collCenter = this.GetComponent<BoxCollider>().center;
			colliderOffset = new Vector3(collCenter.x, collCenter.y, collCenter.z);
			// Example: a collider center of (100, 0, 50) becomes an offset of (1, 0, 0.5).
			colliderOffset.Scale(new Vector3(0.01f, 0.01f, 0.01f));//scale not taken into account by the Box Collider Get Component

			dragCamera = GetComponentInParent<Camera>();

			// Without a parent camera no listeners are added, so isDragging stays false and Update
			// never touches the null camera.
			if (dragCamera != null)
			{
				transform.AddListener<DragStartedEvent>(handleDrag);
				transform.AddListener<DragEndedEvent>(handleDrag);
			}

		}

		private void OnDestroy()
		{
			transform.RemoveListener<DragStartedEvent>(handleDrag);
			transform.RemoveListener<DragEndedEvent>(handleDrag);
		}

		private void handleDrag(DragEndedEvent evt)
		{
			if (ClickUtil.IsPrimaryPress(evt))
			{
				currentDragState = PackDragManager.DragState.IDLE;
			}
		}

		private void handleDrag(DragStartedEvent evt)
		{
			if (ClickUtil.IsPrimaryPress(evt))
			{
				dragPlane = new Plane (Vector3.up, transform.position + new Vector3(0, planeYOffset, 0));
				currentDragState = PackDragManager.DragState.Dragging;
			}
		}

		private void Update()
		{
			if (isDragging)
			{
				float distance;
				Ray ray = dragCamera.ScreenPointToRay(Input.mousePosition);

				dragPlane.Raycast(ray, out distance);
				Vector3 translateVector = ray.GetPoint(distance);

				// Subtracting the offset puts the collider's center, not the pivot, under the
				// pointer.
				transform.position = translateVector - colliderOffset;
			}
		}
	}
}
