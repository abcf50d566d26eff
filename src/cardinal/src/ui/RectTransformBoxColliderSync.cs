/*
 * Keeps a BoxCollider sized to its RectTransform's local rectangle, in edit mode as well. It
 * recomputes in Awake and whenever the rect's dimensions change.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using solnerex.core;

namespace cardinal.src.ui
{
	[ExecuteInEditMode]
	[RequireComponent(typeof(BoxCollider)), 
	 RequireComponent(typeof(RectTransform))]
	public class RectTransformBoxColliderSync : UIBehaviour
	{
		RectTransform rt;
		BoxCollider bc;
		readonly Vector3[] corners = new Vector3[4];

		protected override void Awake() {
			base.Awake();

			rt = gameObject.GetComponentOrThrow<RectTransform>();
			bc = gameObject.GetComponentOrThrow<BoxCollider>();

			resize();
		}

		protected override void OnRectTransformDimensionsChange()
		{
			base.OnRectTransformDimensionsChange();
			resize();
		}

		private void resize() {
			RectTransformUtility.CalculateRelativeRectTransformBounds(rt);

			rt.GetLocalCorners(corners);
			// Min and max over all four local corners give the rect's extent. For example, corners
			// from (-50,-20) to (50,20) give size (100,40) and center (0,0).
			float minx = Mathf.Min(corners[0].x, corners[1].x, corners[2].x, corners[3].x);
			float miny = Mathf.Min(corners[0].y, corners[1].y, corners[2].y, corners[3].y);
			float maxx = Mathf.Max(corners[0].x, corners[1].x, corners[2].x, corners[3].x);
			float maxy = Mathf.Max(corners[0].y, corners[1].y, corners[2].y, corners[3].y);

			// Assigning a Vector2 leaves the size's z at zero, so the box has no depth.
			bc.size		= new Vector2(maxx - minx, maxy - miny);
			bc.center	= new Vector3((maxx + minx) * 0.5f, 
			                          (maxy + miny) * 0.5f);
		}
	}
}
