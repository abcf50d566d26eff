/*
 * Extension methods that convert between Colors and ColorTabs one-to-one for the six shared
 * values. They handle other inputs differently: ToTab throws ArgumentException for any other
 * colour, while ToColor returns null for any other tab, so callers of ToColor must handle a
 * missing colour.
 */
namespace cardinal.src.cardsScreen.paging
{
	using hydra.enums;
	using System;

	public static class ColorTabUtil
	{
		public static ColorTabs ToTab(this Colors color)
		{
			switch(color)
			{
			case Colors.Agility:
				return ColorTabs.Agility;
			case Colors.Endurance:
				return ColorTabs.Endurance;
			case Colors.Intelligence:
				return ColorTabs.Intelligence;
			case Colors.Strength:
				return ColorTabs.Strength;
			case Colors.Willpower:
				return ColorTabs.Willpower;
			case Colors.Neutral:
				return ColorTabs.Neutral;
			}

			throw new ArgumentException($"Unexpected value for Color: {color}");
		}

		public static Colors? ToColor(this ColorTabs tab)
		{
			switch(tab)
			{
			case ColorTabs.Agility:
				return Colors.Agility;
			case ColorTabs.Endurance:
				return Colors.Endurance;
			case ColorTabs.Intelligence:
				return Colors.Intelligence;
			case ColorTabs.Strength:
				return Colors.Strength;
			case ColorTabs.Willpower:
				return Colors.Willpower;
			case ColorTabs.Neutral:
				return Colors.Neutral;
			}

			// A tab without a matching colour gives null instead of an exception.
			return null;
		}
	}
}
