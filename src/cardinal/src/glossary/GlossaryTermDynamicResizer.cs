/*
 * Resizes this RectTransform by 460 units when the selected glossary tab switches between being
 * wide and narrow. A tab is wide when it has neither a big image nor a big prefab. Because
 * cachedWide starts true, the first tab with a big image sets sizeDelta to the current size minus
 * 460. Switching back to a wide tab adds the 460 again.
 */
using UnityEngine;
using solnerex.core.data;
using cardinal.data;

namespace cardinal.src.glossary
{
	[RequireComponent(typeof(RectTransform))]
	internal class GlossaryTermDynamicResizer : VersionedSubscriber<SelectedGlossaryTabComponent>
	{
		private bool cachedWide = true;
		
		protected override void dirtyUpdate()
		{
			bool isWide = string.IsNullOrEmpty(Model.SelectedTab.bigImage) && string.IsNullOrEmpty(Model.SelectedTab.bigPrefab);
			if (cachedWide != isWide)
			{
				int width = 460;
				RectTransform rectTransform = transform as RectTransform;
				if (!isWide)
				{
					width *= -1;
				}
				
				Vector2 delta = new Vector2(width, 0);
				rectTransform.sizeDelta = delta + rectTransform.rect.size;
				cachedWide = isWide;
			}
		}
	}
}
