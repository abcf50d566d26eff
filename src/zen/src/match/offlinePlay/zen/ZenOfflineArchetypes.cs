using System.Collections.Generic;
using System.Linq;
using offlinePlay.offlineEntities;
using zen.attributes;
using zen.enums;
using zen.src.match.offlinePlay.archetypes;

namespace zen.src.match.offlinePlay.zen
{
	/// <summary>
	/// The lake tiles, lanterns and dedication tokens of an offline match, built in code.
	/// </summary>
	public class ZenOfflineArchetypes : OfflineArchetypes
	{
		public readonly OfflineArchetype Lantern = new LanternCardArchetype();
		public readonly OfflineArchetype StartingTile = new LakeTileArchetype(Colors.Red, Colors.Blue, Colors.Green, Colors.Black);
		public readonly OfflineArchetype StartingPavilionTile = new LakeTileArchetype("goldPavilion", Colors.Red, Colors.Blue, Colors.Green, Colors.Black);
		public readonly List<OfflineArchetype> LakeTiles = new List<OfflineArchetype>();

		public readonly OfflineArchetype[] FourOfAKind = Tokens(DedicationTypes.Four_Of_A_Kind, 10, 9, 8, 8, 7, 7, 6, 6, 5);
		public readonly OfflineArchetype[] OneOfEach = Tokens(DedicationTypes.One_Of_Each, 10, 9, 8, 8, 7, 7, 6, 6, 5);
		public readonly OfflineArchetype[] ThreePair = Tokens(DedicationTypes.Three_Pair, 9, 8, 7, 7, 6, 6, 5, 5, 4);
		public readonly OfflineArchetype[] FiveOfAKind = Tokens(DedicationTypes.Five_Of_A_Kind, 12, 11, 10);
		public readonly OfflineArchetype[] FullHouse = Tokens(DedicationTypes.Full_House, 12, 11, 10);
		public readonly OfflineArchetype[] FiveUnique = Tokens(DedicationTypes.Five_Unique, 12, 11, 10);

		public ZenOfflineArchetypes()
		{
			// 36 tiles, each with four different colours: tile k starts at colour k % 7 and steps
			// by 1 + k / 7, so no two tiles share a colour sequence. Every third tile has a platform.
			for (int k = 0; k < 36; k++)
			{
				var colors = Enumerable.Range(0, 4).Select(i => (Colors)((k + i * (1 + k / 7)) % 7)).ToArray();
				LakeTiles.Add(new LakeTileArchetype(k % 3 == 0 ? "platform" : null, colors));
			}
		}

		/// <summary>
		/// The first seven tokens of a pile are for 2 or more players, the eighth for 3 or more, the
		/// rest for 4.
		/// </summary>
		private static OfflineArchetype[] Tokens(DedicationTypes type, params int[] points)
		{
			return points.Select((p, i) => (OfflineArchetype)new DedicationCardArchetype(p, type, i < 7 ? 2 : i < 8 ? 3 : 4)).ToArray();
		}

		/// <summary>
		/// The expansion tutorial deals the tiles in their listed order.
		/// </summary>
		public List<Colors[]> GetSortedExpansionTutorialDeck()
		{
			return LakeTiles.Select(tile => tile.GetAttributeValue(ZenAttributes.ColorList, new Colors[0])).ToList();
		}

		protected override IEnumerable<OfflineArchetype> AllArchetypes()
		{
			return LakeTiles.Concat(FourOfAKind).Concat(OneOfEach).Concat(ThreePair).Concat(FiveOfAKind).Concat(FullHouse).Concat(FiveUnique)
				.Concat(new[] { Lantern, StartingTile, StartingPavilionTile });
		}
	}
}
