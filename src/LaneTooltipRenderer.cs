/*
 * Feeds the model's game text into a sibling string tooltip source. The tooltip is left empty at
 * start and whenever the model has no locale key.
 */
using UnityEngine;
using solnerex.core.ui.ugui.tooltips;

[RequireComponent(typeof(StringTooltipSource))]
public class LaneTooltipRenderer : VersionedSubscriber<CardGameText>
{
	StringTooltipSource tooltip;

	void Awake()
	{
		tooltip = GameObjectUtil.GetComponentOrThrow<StringTooltipSource>(gameObject);
		tooltip.TooltipString = string.Empty;
	}

	#region implemented abstract members of VersionedSubscriber

	protected override void dirtyUpdate()
	{
		// An empty key blanks the tooltip, even if GameText holds something.
		if (string.IsNullOrEmpty(model.LocaleKey))
		{
			tooltip.TooltipString = string.Empty;
		}
		else
		{
			tooltip.TooltipString = model.GameText;
		}
	}

	#endregion
}
