/*
 * Keeps a BoxCollider matching the bounds of the object's layout, in edit mode too. Start takes
 * the layout from LayoutBounds as the view's model. dirtyUpdate then sizes the collider to the
 * encapsulating bounds plus padding, centered on the bounds.
 */
using solnerex.core.layout;
using UnityEngine;

namespace cardinal.src.layout
{
	[ExecuteInEditMode]
	[RequireComponent(typeof(BoxCollider))]
	[RequireComponent(typeof(solnerex.core.layout.bounds.LayoutBounds))]
	public class LayoutColliderSync: VersionedView<ILayout>
	{
		BoxCollider boxCollider;
		[SerializeField]
		Vector3 padding = Vector3.zero;

		protected override void Start()
		{
			base.Start();

			Model = GetComponent<solnerex.core.layout.bounds.LayoutBounds>().Layout;

			boxCollider = GetComponent<BoxCollider>();
		}

		protected override void dirtyUpdate()
		{
			Bounds b = Model.GetEncapsulatingBounds();

			// Padding is added to the full size and the center is unchanged, so it splits evenly
			// between both sides. For example, an x padding of 2 widens each side by 1.
			boxCollider.size = b.size + padding;
			boxCollider.center = b.center;
		}
	}
}
