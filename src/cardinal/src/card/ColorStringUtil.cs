/*
 * Turns a set of colors into display names and maps two-color sets to a class. GetString gives
 * Neutral's name for an empty set and the single color's name for one color. For larger sets it
 * takes the names of the first two non-neutral colors in enum order, joins them, and can pass the
 * result through a format string. GetClassName needs exactly two colors and picks the class
 * through nested membership checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using hydra.enums;

namespace cardinal.src.card
{
	public static class ColorStringUtil
	{
		const string COLOR_SEP = "";
		/// <summary>
		/// Scratch buffer shared by every call. It holds at most two names.
		/// </summary>
		static readonly string[] temp = new string[2];

		public static string GetString(ICollection<Colors> colors, string format = null)
		{
			string result;

			if (colors.Count == 0)
			{
				result = EnumUtil.GetName(Colors.Neutral);
			}
			else if (colors.Count == 1)
			{
				result = EnumUtil.GetName(colors.First());
			}
			else
			{
				int i = 0;
				var allColors = EnumUtil.Values<Colors>();
				// Stops after two matches. Neutral is skipped, so a set of Neutral plus one other
				// color yields a single match.
				for (int j = 0; j < allColors.Length && i < 2; j++)
				{
					Colors color = allColors[j];
					if (color == Colors.Neutral)
						continue;
					if (colors.Contains(color))
					{
						temp[i] = EnumUtil.GetName(color);
						++i;
					}
				}

				// Example: for {Neutral, Strength} only Strength matches, so i is 1 and Strength's
				// name is returned on its own.
				if (i == 1) // Single color
				{
					result = temp[0];
				}
				else // Both colors of a given class
				{
					// Joins the two collected names with COLOR_SEP, in enum order rather than
					// input order.
					result = string.Join(COLOR_SEP, temp);
				}
			}

			if (!string.IsNullOrEmpty(format))
			{
				// The name is inserted at {0} of format. A null or empty format leaves the name
				// unchanged.
				result = string.Format(format, result);
			}

			return result;
		}

		public static Classes GetClassName(ICollection<Colors> colors)
		{
			if (colors == null) throw new ArgumentNullException("colors");
			if (colors.Count != 2) throw new ArgumentOutOfRangeException("GetClassName requires exactly two colors!");

			Classes result;

			// Checks run in the order Agility, Endurance, Intelligence. The last else of each
			// branch covers any other partner; for example, Agility with none of the other three
			// gives Monk.
			if (colors.Contains(Colors.Agility))
			{
				if (colors.Contains(Colors.Endurance))
				{
					result = Classes.Scout;
				}
				else if (colors.Contains(Colors.Intelligence))
				{
					result = Classes.Assassin;
				}
				else if (colors.Contains(Colors.Strength))
				{
					result = Classes.Archer;
				}
				else
				{
					result = Classes.Monk;
				}
			}
			else if (colors.Contains(Colors.Endurance))
			{
				if (colors.Contains(Colors.Intelligence))
				{
					result = Classes.Sorcerer;
				}
				else if (colors.Contains(Colors.Strength))
				{
					result = Classes.Warrior;
				}
				else
				{
					result = Classes.Spellsword;
				}
			}
			else if (colors.Contains(Colors.Intelligence))
			{
				if (colors.Contains(Colors.Strength))
				{
					result = Classes.Battlemage;
				}
				else
				{
					result = Classes.Mage;
				}
			}
			else
			{
				// Reached when neither color is Agility, Endurance or Intelligence.
				result = Classes.Crusader;
			}

			return result;
		}
	}
}
