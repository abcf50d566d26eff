/*
 * Shows one trait of a class choice: the colour at position index in the colour data, with its
 * localised label and sprite. If the data has fewer colours than index + 1, Neutral is used.
 */
using cardinal.data;
using solnerex.core.localization;
using hydra.enums;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.adventure.classSelect
{
	public class ClassChoiceTrait : Subscriber<SimpleColorData>
	{
		[SerializeField]
		private int index;
		[SerializeField]
		private Text label;
		[SerializeField]
		private Image image;
		[SerializeField]
		private Sprite[] colorSprites;
		[SerializeField]
		private string locKey = "arena.classchoice.traits.{0}";

		protected override void modelChanged()
		{
			Colors colors = Colors.Neutral;
			int position = 0;
			IEnumerator<Colors> enumerator = base.model.GetEnumerator();
			while (enumerator.MoveNext())
			{
				if (position == index)
				{
					colors = enumerator.Current;
					break;
				}
				position++;
			}
			// The key uses the lower-case colour name, filled into the locKey pattern.
			string key = string.Format(locKey, colors.ToString().ToLower());
			label.text = L.LT(key);
			// Sprites are indexed by the colour's enum value minus one.
			image.sprite = colorSprites[(int)(colors - 1)];
		}
	}
}
