/*
 * Turns the given toggle off when a drag starts, found by comparing the drag provider's state with
 * the value cached on the last frame; the end of a drag changes nothing.
 */
using solnerex.core;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.social
{
	public class DismissSocialOnDrag : MonoBehaviour
	{
		[SerializeField]
		private Toggle toggle;

		private DragProvider dragProvider;
		private bool cachedDragging;

		private void Awake()
		{
			Finder.FindOrThrow<DragProvider>(out dragProvider);
		}

		private void Update()
		{
			if (cachedDragging != dragProvider.IsDragging)
			{
				cachedDragging = dragProvider.IsDragging;
				if (cachedDragging)
				{
					toggle.isOn = false;
				}
			}
		}
	}
}
