/*
 * Turns a UI element's collider on or off according to how much of its rectangle falls outside the
 * nearest parent RectMask2D. Each frame the element's world corners are mapped into the mask's
 * local space, bounded by a rect and compared with the mask's rect. If no mask is found at Start,
 * the collider is left enabled and this component disables itself.
 */
namespace cardinal.card
{
	using UnityEngine;
	using UnityEngine.UI;

	using hydra.deckeditor.data;
	using System.Linq;
	using cardinal.src.ui;

	[RequireComponent(typeof(Collider))]
	[RequireComponent(typeof(RectTransform))]
	public class ClipBasedCollider : MonoBehaviour
	{
		private Collider _collider;
		private RectTransform _rectTransform;
		/// <summary>
		/// Shared by every instance and refilled by GetWorldCorners before each use in Update.
		/// </summary>
		private static readonly Vector3[] corners = new Vector3[4];

		/// <summary>
		/// The fraction of the element's area that may lie outside the mask while the collider
		/// stays enabled; 0 means the element must lie fully inside.
		/// </summary>
		[SerializeField]
		[Range(0f, 1f)]
		private float maxAllowedClipPercentage = 0.1f;

		private RectMask2D _mask;

		private void Awake()
		{
			GameObjectUtil.GetComponentOrThrow(this, out _collider);
			GameObjectUtil.GetComponentOrThrow(this, out _rectTransform);
		}

		private void Start()
		{
			_mask = GetComponentInParent<RectMask2D>();

			if (_mask == null)
			{
				_collider.enabled = true;
				enabled = false;
			}
		}

		private void setColliderEnabled(bool enabled)
		{
			if (_collider.enabled != enabled)
			{
				_collider.enabled = enabled;
			}
		}

		private void Update()
		{
			if (_mask != null)
			{
				_rectTransform.GetWorldCorners(corners);

				// Maps each world corner into the mask's local space; the cast to Vector2 drops z.
				var localCorners = corners.Select(point => (Vector2)_mask.transform.InverseTransformPoint(point));

				var localRect = RectUtil.GetRectFromPoints(localCorners);

				var maskRect = new Rect(_mask.rectTransform.rect);

				if(Mathf.Approximately(maxAllowedClipPercentage, 0f))
				{
					// if tolerance is 0, simple contains test
					setColliderEnabled(RectUtil.RectContainsRect(maskRect, localRect));
				}
				else
				{
					float area = localRect.width * localRect.height;

					var intersection = RectUtil.GetIntersection(localRect, maskRect);
					float interAreaSize = intersection.width * intersection.height;

					if (Mathf.Approximately(interAreaSize, 0f))
					{
						setColliderEnabled(false);
					}
					else
					{
						// Example: a 100x50 rect has area 5000; an intersection of 4600 gives 0.08
						// clipped, which enables the collider at 0.1, while 4400 gives 0.12, which
						// disables it.
						var clippedPercent = 1 - (interAreaSize / area);
						setColliderEnabled(clippedPercent <= maxAllowedClipPercentage);
					}
				}
			}
		}
	}
}
