using UnityEngine;

namespace solnerex.core.ui.moz.implementations
{
	/// <summary>
	/// Shows its content for its current source: the content is activated with the source's data
	/// and placed beside the source's screen rect, on its right or, when it would run off the
	/// screen there, on its left, and moved up or down into the screen. It follows the source while
	/// shown; a null source hides the content if it is showing.
	/// </summary>
	public class MozContentHandler : MonoBehaviour
	{
		private IMozContent currentContent;
		private IMozSource currentSource;

		public IMozContent CurrentContent
		{
			get { return currentContent; }
			set
			{
				if (currentContent != value)
				{
					currentContent = value;
					updateContentState();
				}
			}
		}

		public IMozSource CurrentSource
		{
			get { return currentSource; }
			set
			{
				if (currentSource != value)
				{
					currentSource = value;
					onCurrentSourceChanged(value);
					updateContentState();
				}
			}
		}

		protected virtual void Start()
		{
			updateContentState();
		}

		protected virtual void Update()
		{
			if (currentContent != null && currentSource != null && currentContent.Active)
			{
				currentContent.SetRootScreenPosition(getRootScreenPosition(currentContent, currentSource.GetCurrentScreenRect()));
			}
		}

		protected virtual void onCurrentSourceChanged(IMozSource currentSource)
		{
		}

		/// <summary>
		/// Shows the content for the current source, or hides it when there is no source or the
		/// source has no data.
		/// </summary>
		protected virtual void updateContentState()
		{
			if (currentContent == null)
			{
				return;
			}

			if (currentSource == null || currentSource.SourceData == null)
			{
				if (currentContent.Active)
				{
					currentContent.Deactivate();
				}
				return;
			}

			currentContent.Activate(currentSource.SourceData);
			currentContent.SetRootScreenPosition(getRootScreenPosition(currentContent, currentSource.GetCurrentScreenRect()));
		}

		private static Vector2 getRootScreenPosition(IMozContent content, ScreenRect sourceRect)
		{
			Vector2 root = new Vector2(sourceRect.Right, sourceRect.Center.y);
			ScreenRect area = content.GetScreenAreaOccupiedAtRootPosition(root);
			root += new Vector2(sourceRect.Right - area.Left, sourceRect.Center.y - area.Center.y);

			area = content.GetScreenAreaOccupiedAtRootPosition(root);
			if (area.Right > Screen.width)
			{
				root.x += sourceRect.Left - area.Right;
				area = content.GetScreenAreaOccupiedAtRootPosition(root);
			}

			if (area.Top > Screen.height)
			{
				root.y -= area.Top - Screen.height;
			}
			else if (area.Bottom < 0f)
			{
				root.y -= area.Bottom;
			}
			return root;
		}
	}
}
