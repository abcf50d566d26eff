/*
 * A test harness for the rank dialog. It reads a star progression and a cached legend rank from
 * two input fields, steps them by mod, writes the new stars back and runs DisplayRankDelta with
 * the resulting RankDelta.
 */
namespace cardinal.src.ranked.commands
{
	using System;
	using src.ranked.messages;
	using solnerex.core.commands;
	using UnityEngine;
	using UnityEngine.UI;

	public class RankDialogTester : MonoBehaviour
	{
		[SerializeField]
		private InputField starInput;

		[SerializeField]
		private InputField legendInput;

		private RankDefinition ranks;

		private const uint STARS_MIN = 0;
		private const uint LEGEND_MIN = 1;

		private void Start()
		{
			ranks = RankDefinition.FromFile();
		}

		public void Animate(int mod)
		{
			mod = Mathf.Clamp(mod, -1, 2);
			uint current = getUint(starInput.text, STARS_MIN);
			uint cached = getUint(legendInput.text, LEGEND_MIN);
			uint updated, legend;

			// In a legendary rank the stars stay put and the legend number moves against mod,
			// floored at 1: legend 5 with mod 2 becomes 3.
			if (ranks.IsLegendaryRank(current))
			{
				updated = current;
				legend = getUint(cached, -mod, LEGEND_MIN);
				legendInput.text = legend.ToString();
			}
			else if (mod > 0) // Stars
			{		
				updated = getUint(current, mod, STARS_MIN);

				if (ranks.IsLegendaryRank(updated))
				{
					legend = cached;
				}
				else
				{
					legend = 0;
					var currentCon = ranks.GetConstellationRank(current);
					var updatedCon = ranks.GetConstellationRank(updated);

					// Landing in a new constellation whose MinStars is negative moves the
					// progression 2 further.
					if (currentCon.Constellation != updatedCon.Constellation
						&& updatedCon.MinStars < 0)
					{
						updated += 2; // yee-haw!
					}
				}
				
				cached = 0;
			}
			else if (mod < 0)
			{
				var con = ranks.GetConstellationRank(current);

				// At a constellation's minimum stars, losing does not lower the progression.
				if (con.Stars == con.MinStars)
				{
					updated = current;
				}
				else
				{
					updated = getUint(current, mod, STARS_MIN);
				}
				
				cached = 0;
				legend = 0;
			}
			else
			{
				updated = current;
				cached = 0;
				legend = 0;
			}

			starInput.text = updated.ToString();

			var delta = new RankDelta()
			{
				OldProgression = current, CachedLegendRank = cached, NewProgression = updated, NewLegendRank = legend
			};

			CommandUtil.Execute(new DisplayRankDelta(delta, ranks, 0f));
		}


		private uint getUint(string s, uint min)
		{
			uint output;

			if (!uint.TryParse(s, out output) || output < min)
			{
				output = min;
			}

			return output;
		}

		private uint getUint(uint val, int mod, uint min)
		{
			// uint plus int is computed as long, so 0 + -1 gives -1 and falls back to min instead
			// of wrapping.
			long result = val + mod;

			if (result < 0 || result < min)
			{
				val = min;
			}
			else
			{
				val = Convert.ToUInt32(result);
			}

			return val;
		}
	}
}
