using System;
using System.Collections.Generic;
using hydra.enums;

namespace cardinal.src.card
{
	/// <summary>
	/// Generic so if other renderers need the same ordering, only a keywordOrder and statusOrder need to be
	/// provided per respective renderer.
	/// </summary>
	public class IconSort : IComparer<FlashingCardIcon>
	{
		private static readonly Keywords[] keywordOrder = {Keywords.Reanimated, Keywords.Regenerate, Keywords.LastGasp, Keywords.Slay, Keywords.Summon, Keywords.Drain, Keywords.Pilfer, Keywords.Breakthrough};
		private static readonly Statuses[] statusOrder = new Statuses[0];

		/// <summary>
		/// Keywords before statuses; icons of the same kind follow their order table.
		/// </summary>
		public int Compare(FlashingCardIcon x, FlashingCardIcon y)
		{
			int result;

			if (x.Icon.Keyword != null && y.Icon.Keyword != null)
			{
				result = compare(keywordOrder, x.Icon.Keyword.Value, y.Icon.Keyword.Value);
			}
			else if (x.Icon.Status != null && y.Icon.Status != null)
			{
				result = compare(statusOrder,x.Icon.Status.Value, y.Icon.Status.Value);
			}

			else if (x.Icon.Keyword != null)
			{
				// Mixed pair: the one with a keyword comes first. An icon with neither sorts after
				// x.
				result = -1;
			}
			else
			{
				result = 1;
			}

			return result;
		}

		private static int compare<T>(T[] order, T x, T y)
			where T : struct
		{
			int result;

			// An empty statusOrder makes every status fall back to enum value order.
			int xIndex = Array.IndexOf(order, x);
			int yIndex = Array.IndexOf(order, y);

			if (xIndex < 0 && yIndex < 0)
			{
				//Neither x nor y exist in the given order, fall back to comparing enum values.
				xIndex = EnumUtil.IntValue(x);
				yIndex = EnumUtil.IntValue(y);
				result = xIndex.CompareTo(yIndex);
			}
			else if (xIndex < 0)
			{
				//X is not found in the given order, but since Y is found, it should sort towards the end of the array.
				result = 1;
			}
			else if (yIndex < 0)
			{
				//Y is not found in the given order, but since X is found, it should sort towards the beginning of the array.
				result = -1;
			}
			else
			{
				//Everything is fine!  Sort against the order.
				result = xIndex.CompareTo(yIndex);
			}

			return result;
		}
	}
}
