/*
 * Turns per-cost deck counts into bar fill fractions for a mana curve, recomputing them when its
 * own version or the counts' version changes.
 */
using solnerex.core.data.composition;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace cardinal.src.cardsScreen.data
{
	public class ManaCurveData : VersionedDataComponent
	{
		private readonly DeckCountsByCost deck;
		private readonly int defaultMax;

		private readonly Dictionary<int, float> fills = new Dictionary<int, float>();
		private ulong cached = 0;

		public ManaCurveData(DeckCountsByCost deck, int defaultMax = 5)
		{
			this.deck = deck;
			this.defaultMax = defaultMax;
		}

		public float GetFill(int cost)
		{
			this.updateFills();
			// Costs are clamped to 0..7; costs with no cards have no entry and read as 0.
			cost = Mathf.Clamp(cost, 0, 7);
			float fill;
			this.fills.TryGetValue(cost, out fill);
			return fill;
		}

		private void updateFills()
		{
			if (this.cached != this.Version)
			{
				this.cached = this.Version;
				this.fills.Clear();
				// Fills are scaled to the larger of defaultMax and the biggest count. With default
				// 5 and counts {1:3, 2:8}, max is 8, giving 0.375 and 1.0; with only {1:3}, the
				// fill is 3/5 = 0.6.
				int max = this.defaultMax;
				foreach (KeyValuePair<int, int> kvp in this.deck.Counts)
				{
					max = Mathf.Max(max, kvp.Value);
				}

				if (max > 0)
				{
					foreach (KeyValuePair<int, int> kvp in this.deck.Counts)
					{
						if (kvp.Value > 0)
						{
							this.fills[kvp.Key] = kvp.Value / (float) max;
						}
					}
				}
			}
		}

		public override ulong Version => base.Version + this.deck.Version;
	}
}
