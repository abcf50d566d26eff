using solnerex.core.data.composition;

namespace cardinal.src.profile
{
	/// <summary>
	/// The card set the profile's collection page shows, by its index in the profile's sets.
	/// </summary>
	public class SelectedCardSetData : VersionedDataComponent
	{
		public int SelectedCardSetIndex { get; private set; }

		public SelectedCardSetData(int selectedCardSetIndex)
		{
			SelectedCardSetIndex = selectedCardSetIndex;
		}

		public int SelectedSetNumber
		{
			get { return CardSetUtil.CardSetForIndex(SelectedCardSetIndex); }
		}

		public void Select(int index)
		{
			SelectedCardSetIndex = index;
			markDirty();
		}
	}
}
