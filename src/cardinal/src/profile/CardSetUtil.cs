using System;
using System.Linq;
using cardinal.src.profile.data;

namespace cardinal.src.profile
{
	/// <summary>
	/// The card sets of the last profile shown, in the order of its collection stats: a set's index
	/// here is its index in Collection.Sets.
	/// </summary>
	public static class CardSetUtil
	{
		private static int[] setNumbers = new int[0];

		public static void Initialize(CollectionStats collection)
		{
			setNumbers = collection.Sets.Select(set => set.setNum).ToArray();
		}

		public static int CardSetCount
		{
			get { return setNumbers.Length; }
		}

		/// <summary>
		/// -1 for a set the collection does not hold.
		/// </summary>
		public static int IndexForCardSet(int setNum)
		{
			return Array.IndexOf(setNumbers, setNum);
		}

		public static int CardSetForIndex(int index)
		{
			return setNumbers[index];
		}
	}
}
