/*
 * A page of cards that can enter or exit from either side and swap its contents in place. It
 * reports its minimum and per-page item counts, and a flag shows whether it has exited.
 */
using System.Collections.Generic;
using solnerex.core.data.composition;

namespace cardinal.src.cardsScreen.paging
{
	public interface ICardPage:IGameObject
	{
		int MinimumItems { get; }
		int ItemsPerPage { get; }

		void EnterFromRight(IList<DataComposition> cards);
		void EnterFromLeft(IList<DataComposition> cards);
		void ModifyContents(IList<DataComposition> cards);
		void ExitToRight();
		void ExitToLeft();

		bool Exited { get; }
	}
}
