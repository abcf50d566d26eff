using UnityEngine;

using solnerex.core.data.composition;
using solnerex.core.ui.moz.canvasspace;

namespace solnerex.core.ui.moz.implementations
{
	/// <summary>
	/// Canvas content that shows the target's data through the SubscriptionProvider on it. Its
	/// screen area is that of its bounds rect (its own rect when none is set).
	/// </summary>
	public class MozCanvasContentSimple : MonoBehaviour, IMozCanvasContent
	{
		[SerializeField]
		protected Canvas contentCanvas;

		[SerializeField]
		protected RectTransform screenBoundsRect;

		private SubscriptionProvider provider;

		public Canvas ContentCanvas { get { return contentCanvas; } }

		public DataComposition TargetData { get; private set; }

		public bool Active { get; private set; }

		protected virtual void Awake()
		{
			if (contentCanvas == null)
			{
				contentCanvas = GetComponentInParent<Canvas>();
			}
			if (screenBoundsRect == null)
			{
				screenBoundsRect = transform as RectTransform;
			}
			provider = GetComponent<SubscriptionProvider>();
		}

		public void Activate(DataComposition targetData)
		{
			TargetData = targetData;
			Active = true;
			activate(targetData);
		}

		public void Deactivate()
		{
			Active = false;
			deactivate();
		}

		protected virtual void activate(DataComposition targetDataComp)
		{
			if (provider != null)
			{
				provider.Data = getDataCompositionForTargetInstance();
			}
		}

		protected virtual void deactivate()
		{
			if (provider != null)
			{
				provider.Data = null;
			}
		}

		/// <summary>
		/// The data the content shows for the target.
		/// </summary>
		protected virtual DataComposition getDataCompositionForTargetInstance()
		{
			return TargetData;
		}

		public virtual void SetRootScreenPosition(Vector2 newRootScreenPosition)
		{
			MozUtil.PlaceAtScreenPoint(transform, newRootScreenPosition, contentCanvas);
		}

		public virtual ScreenRect GetScreenAreaOccupiedAtRootPosition(Vector2 rootScreenPosition)
		{
			return MozUtil.GetScreenRectForRectAtRootScreenPosition(rootScreenPosition, screenBoundsRect, transform, contentCanvas);
		}
	}
}
