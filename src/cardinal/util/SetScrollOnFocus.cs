/*
 * Scrolls a scroll area to a fixed normalized position on the next frame after Focus is called.
 */
using UnityEngine;
using UnityEngine.UI;

using solnerex.core;
using solnerex.core.commands;

namespace cardinal.util
{
	public class SetScrollOnFocus : MonoBehaviour
	{
		[SerializeField]
		ScrollRect scrollArea;
		bool requestedFocus;

		[SerializeField]
		Vector2 scroll = Vector2.zero;

		public void Focus()
		{
			requestedFocus = true;
		}

		void Update()
		{
			if (requestedFocus)
			{
				// (0,0) is the bottom-left corner, so the default value scrolls to the bottom.
				scrollArea.normalizedPosition = scroll;
				requestedFocus = false;
			}
		}
	}
}
