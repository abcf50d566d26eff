using System.Collections.Generic;
using UnityEngine;

using solnerex.core.data.composition;
using solnerex.core.rendererManagement;
using solnerex.core.rendererManagement.configData;

namespace solnerex.core.ui.moz.canvasspace
{
	/// <summary>
	/// Canvas content that shows its target as a card drawn by the renderer manager: while active,
	/// each render pass places a copy of the target (the shown data) at the target parent with a
	/// configuration of its own, kept apart from the factory's pool. Its screen area is that of its
	/// bounds rect (its own rect when none is set).
	/// </summary>
	public abstract class MozCanvasContentRendererBase : RenderRequester, IMozCanvasContent
	{
		[SerializeField]
		protected Canvas contentCanvas;

		[SerializeField]
		protected RectTransform screenBoundsRect;

		[SerializeField]
		protected Transform targetParent;

		private DataComposition shownData;
		private VisibilityConfiguration mockConfig;

		public Canvas ContentCanvas { get { return contentCanvas; } }

		public DataComposition TargetData { get; private set; }

		public bool Active { get; private set; }

		protected override void awake()
		{
			if (contentCanvas == null)
			{
				contentCanvas = GetComponentInParent<Canvas>();
			}
			if (screenBoundsRect == null)
			{
				screenBoundsRect = transform as RectTransform;
			}
			if (targetParent == null)
			{
				targetParent = transform;
			}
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
			shownData = generateShownDataForTargetData(targetDataComp);
			mockConfig = generateMockRenderConfigData();
		}

		protected virtual void deactivate()
		{
		}

		public void SetRootScreenPosition(Vector2 newRootScreenPosition)
		{
			setRootScreenPosition(newRootScreenPosition);
		}

		public ScreenRect GetScreenAreaOccupiedAtRootPosition(Vector2 rootScreenPosition)
		{
			return getScreenAreaOccupiedAtRootPosition(rootScreenPosition);
		}

		protected virtual void setRootScreenPosition(Vector2 newRootScreenPosition)
		{
			MozUtil.PlaceAtScreenPoint(transform, newRootScreenPosition, contentCanvas);
		}

		protected virtual ScreenRect getScreenAreaOccupiedAtRootPosition(Vector2 rootScreenPosition)
		{
			return MozUtil.GetScreenRectForRectAtRootScreenPosition(rootScreenPosition, screenBoundsRect, transform, contentCanvas);
		}

		protected override void updateCards(IDictionary<DataComposition, VisibilityConfiguration> cards)
		{
			if (!Active || shownData == null)
			{
				return;
			}

			updateRenderConfigData(mockConfig);
			cards[shownData] = mockConfig;
		}

		/// <summary>
		/// Sets the shown card's configuration for this pass: shown, at the target parent.
		/// </summary>
		protected virtual void updateRenderConfigData(VisibilityConfiguration visConfig)
		{
			visConfig.Show = true;
			visConfig.Transform = new GlobalTransform(targetParent);
		}

		/// <summary>
		/// A configuration laid out as the factory's, but owned by this content, so priming the
		/// pool never resets or hands it out.
		/// </summary>
		protected virtual VisibilityConfiguration generateMockRenderConfigData()
		{
			return RendererManager.Get().ConfigFactory.GetConfiguration().Composition.Clone().GetOne<VisibilityConfiguration>();
		}

		/// <summary>
		/// A copy of the target, so the card on the board keeps its own configuration.
		/// </summary>
		protected virtual DataComposition generateShownDataForTargetData(DataComposition targetData)
		{
			return targetData == null ? null : targetData.Clone();
		}
	}
}
