/*
 * Decides which card colors may enter a deck, based on the deck's current colors and a symmetric
 * table of allowed color pairs. Pairs are registered with AddValidPair and deck colors are set
 * separately; IsValid reads both. ToString lists each registered pair once.
 */
using System.Collections.Generic;
using System.Text;
using cardinal.data;
using hydra.enums;

namespace hydra.deckbuilder
{
	public class ColorsCanBuildDeck
	{
		private ColorsData deckColors;
		/// <summary>
		/// Maps each color to the colors it may pair with; the map stays symmetric because
		/// AddValidPair inserts both directions.
		/// </summary>
		private readonly Dictionary<Colors, HashSet<Colors>> validColors = new Dictionary<Colors, HashSet<Colors>>();

		public void SetDeckColors(ColorsData deckColors)
		{
			this.deckColors = deckColors;
		}

		public void AddValidPair( Colors colora, Colors colorb )
		{
			// A color paired with itself is ignored, so this route never adds it as a key.
			if(colora != colorb)
			{
				add(colora, colorb);
				add(colorb, colora);
			}
		}

		private void add(Colors colora, Colors colorb)
		{
			HashSet<Colors> colors;
			if (!validColors.TryGetValue(colora, out colors))
			{
				colors = new HashSet<Colors>();
				validColors.Add(colora, colors);
			}
			colors.Add(colorb);
		}

		/// <summary>
		/// Neutral always passes. With no deck colors, a color passes if it appears in any
		/// registered pair. A color already in the deck passes. Otherwise it passes only when the
		/// deck has exactly one color and that color is paired with it. Example: with pair (A, B),
		/// deck [A] accepts B, but deck [A, B] rejects C even if (A, C) is registered.
		/// </summary>
		public bool IsValid(Colors color)
		{
			if (color == Colors.Neutral)
				return true;

			if (deckColors == null || deckColors.Count == 0)
				return validColors.ContainsKey(color);

			if (deckColors.Contains(color))
				return true;


			HashSet<Colors> colors;
			return deckColors.Count == 1 && validColors.TryGetValue(deckColors[0], out colors) && colors.Contains(color);
		}
		
		public override string ToString()
		{
			StringBuilder buffer = new StringBuilder(base.ToString());

			ColorComparer comparer = ColorComparer.Default;

			if (validColors.Count == 0)
			{
				buffer.Append(" - NO VALID COLORS");
			}
			else
			{
				buffer.Append(" - ");

				foreach (KeyValuePair<Colors, HashSet<Colors>> entry in validColors)
				{
					var key = entry.Key;
					
					foreach (var value in entry.Value)
					{
						// Each pair is stored in both directions, and only the ordering where key
						// sorts before value is printed, so each pair appears once.
						if (comparer.Compare(key, value) < 0)
						{
							buffer.AppendFormat("({0},{1}),", key, value);
						}
					}
				}
			}

			return buffer.ToString();
		}
	}
}
