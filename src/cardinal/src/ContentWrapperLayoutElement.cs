using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src
{
	/// <summary>
	/// Layout element that reports the size of a target Rect Transform plus
	/// an explicit padding as its own size, so that the parent layout wraps
	/// around the target's content.
	/// </summary>
	[ExecuteInEditMode]
	public class ContentWrapperLayoutElement : MonoBehaviour, ILayoutElement
	{
		[SerializeField]
		private RectTransform target = null;

		[SerializeField]
		private Vector2 padding = Vector2.zero;
		
		/// <summary>
		/// Re-lays out the parent whenever the target moves or resizes. The parent must be a
		/// RectTransform, or the cast throws.
		/// </summary>
		private void Update() {
			if ( target != null && target.hasChanged ) {
				LayoutRebuilder.MarkLayoutForRebuild((RectTransform)this.transform.parent);
			}
		}

		public void CalculateLayoutInputHorizontal()
		{
		}

		public void CalculateLayoutInputVertical()
		{
		}

		public float flexibleHeight
		{
			get { return 1; }
		}

		public float flexibleWidth
		{
			get { return 1; }
		}

		public int layoutPriority
		{
			get { return 0; }
		}

		/// <summary>
		/// The target must be assigned. Size is its sizeDelta plus padding: (200, 50) with padding
		/// (10, 8) gives 210 × 58.
		/// </summary>
		public float minHeight
		{
			get { return target.sizeDelta.y + padding.y; }
		}

		public float minWidth
		{
			get { return target.sizeDelta.x + padding.x; }
		}

		public float preferredHeight
		{
			get { return minHeight; }
		}

		public float preferredWidth
		{
			get { return minWidth; }
		}

	}
}
