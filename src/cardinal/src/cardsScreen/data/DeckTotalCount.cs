/*
 * Tracks a deck's total card count and the validator's minimum, marking itself dirty when either
 * changes. Both getters and Version re-check the two values, so polling the version is what
 * detects changes.
 */
using solnerex.core.data.composition;
using hydra.deckeditor;
using UnityEngine;

namespace cardinal.src.cardsScreen.data
{
	public class DeckTotalCount : VersionedDataComponent
	{
		private readonly IArchetypeStacks source;

		private readonly IDeckValidator validator;

		private int previousCount;

		private int minimum;

		public DeckTotalCount(IArchetypeStacks source, IDeckValidator validator = null)
		{
			this.source = source;
			this.validator = validator;
			// Seeding with the current total means construction itself does not count as a change.
			this.previousCount = source.TotalCardCount;
		}

		public int TotalCardCount
		{
			get
			{
				this.updateTotalCount();
				return this.source.TotalCardCount;
			}
		}

		public int Minimum
		{
			get
			{
				this.updateTotalCount();
				return this.minimum;
			}
		}

		void updateTotalCount()
		{
			if (this.previousCount != this.source.TotalCardCount)
			{
				this.previousCount = this.source.TotalCardCount;
				this.markDirty();
			}

			// Without a validator the minimum stays 0.
			if (this.validator != null)
			{
				int newMinimum = this.validator.DeckCountMinimum();
				if (this.minimum != newMinimum)
				{
					this.minimum = newMinimum;
					this.markDirty();
				}
			}
		}

		public override ulong Version
		{
			get
			{
				this.updateTotalCount();
				return base.Version;
			}
		}
	}
}
