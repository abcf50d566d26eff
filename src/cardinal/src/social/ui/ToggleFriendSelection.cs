/*
 * At start, joins the assigned toggle to the nearest ToggleGroup on this object or above it, so at
 * most one friend toggle in that group is on.
 */
using UnityEngine;
using UnityEngine.UI;
using solnerex.core.ui;
using cardinal.src.social.data;

namespace cardinal.src.social.ui
{
	//============================================================================
	class ToggleFriendSelection : Subscriber<Friend>
	{
		//============================================================================
		[SerializeField]
		UnityEngine.UI.Toggle toggle;

		//============================================================================
		protected override void start()
		{
			// A ToggleGroup must exist here or on an ancestor; the next two lines use it without a
			// null check.
			var group = GetComponentInParent<ToggleGroup>();
			toggle.group = group;
			group.RegisterToggle(toggle);
		}
	}
}
