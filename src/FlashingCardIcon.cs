/*
 * Pairs a card icon, which must not be null, with a mutable flag that marks whether the icon is
 * new.
 */
using System;

public class FlashingCardIcon
{
	public readonly HydraCardIcon Icon;

	public FlashingCardIcon(HydraCardIcon icon, bool isNew)
	{
		if (icon == null) throw new ArgumentNullException();
		Icon = icon;
		New = isNew;
	}

	public bool New { get; set; }
}
