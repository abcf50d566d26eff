/*
 * Supplies a tooltip anchor that depends on the input mode: the default anchor is used while the
 * InputManager reports a cursor, and the touch anchor is used otherwise.
 */
using UnityEngine;
using solnerex.core.ui.ugui.tooltips;
using solnerex.core.layout.screen;
using solnerex.core;
using solnerex.core.input;

namespace cardinal.src.ui.tooltips
{
	public class TouchDependentTooltipAnchorOverride : MonoBehaviour, ITooltipAnchorOverride
	{
		[SerializeField]
		private RectAlignmentAnchor.Anchor touchOverride;

		[SerializeField]
		private RectAlignmentAnchor.Anchor defaultOverride;

		private InputManager input;

		void Start()
		{
			input = InputManager.Find();
		}

		#region ITooltipAnchorOverride implementation

		/// <summary>
		/// Reads input, which is set in Start, so this must not be read before Start has run.
		/// </summary>
		public RectAlignmentAnchor.Anchor Anchor
		{
			get
			{
				if (input.Cursor != null)
				{
					return defaultOverride;
				}
				else
				{
					return touchOverride;
				}
			}
		}

		#endregion
	}
}
