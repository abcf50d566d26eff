using System;
using UnityEngine;

namespace solnerex.core.ui.ugui.tooltips
{
	/// <summary>
	/// Asserts that an object can be used as the source for tooltip content.
	/// </summary>
	public interface ITooltipSource : IGameObject
	{
		object Data { get; }
		MonoBounds Bounds { get; }
		/// <summary>
		/// Lowercase to match Unity's Behaviour.isActiveAndEnabled, letting a MonoBehaviour satisfy
		/// it without extra code.
		/// </summary>
		bool isActiveAndEnabled { get; }
		UInt64 Version { get; }
	}

	public interface ITooltipAnchorOverride
	{
		layout.screen.RectAlignmentAnchor.Anchor Anchor { get; }
    }

	public interface ITooltipPressProcessor : IVersionedModel
	{
		float TooltipAge { get; }
		bool TooltipIsTouch { get; }
		ITooltipSource CurrentTooltip { get; }
	}
}
