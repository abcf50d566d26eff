/*
 * Read-only view of one player's attributes. The constructor binds seven attributes once, and each
 * property reads the current value, turning a missing number into 0 and a missing name into an
 * empty string. Version adds the attribute versions to the base version, so a rise in any one
 * attribute's version raises the total.
 */
using solnerex.core.attributes;
using solnerex.core.localization;
using solnerex.core.data.composition;
using zen.attributes;
using UnityEngine;

namespace zen.data
{
	public class PlayerData : VersionedDataComponent
	{
		private readonly ReadOnlyAttribute<LocalizableText> name;
		private readonly ReadOnlyAttribute<int?> orientation;
		private readonly ReadOnlyAttribute<int?> turnsRemaining;
		private readonly ReadOnlyAttribute<int?> favorTokens;
		private readonly ReadOnlyAttribute<int?> giftTokens;
		private readonly ReadOnlyAttribute<int?> pavilions;
		private readonly ReadOnlyAttribute<int?> level;

		public PlayerData(ReadOnlyAttributes attributes)
		{
			name = attributes.GetAttribute<LocalizableText>(ZenAttributes.Name);
			orientation = attributes.GetAttribute<int?>(ZenAttributes.Orientation);
			turnsRemaining = attributes.GetAttribute<int?>(ZenAttributes.TurnsRemaining);
			favorTokens = attributes.GetAttribute<int?>(ZenAttributes.FavorTokens);
			giftTokens = attributes.GetAttribute<int?>(ZenAttributes.GiftTokens);
			pavilions = attributes.GetAttribute<int?>(ZenAttributes.PavilionsRemaining);
			level = attributes.GetAttribute<int?>(ZenAttributes.Level);

			// Logs the ToString summary every time a PlayerData is built.
			Debug.Log("!!" + this.ToString());
		}

		/// <summary>
		/// Plain property, not backed by an attribute and not counted in Version.
		/// </summary>
		public bool PlacedTileThisTurn{get;set;}

		public string Name
		{
			get
			{
				// A null text and a null DisplayText both give an empty string.
				return name.Value != null ? (name.Value.DisplayText ?? "") : "";
			}
		}

		public int Orientation
		{
			get
			{
				return orientation.Value ?? 0;
			}
		}

		public int ReverseOrientation
		{
			// Adds two modulo four: 0 gives 2, 1 gives 3, 3 gives 1.
			get{ return (Orientation + 2) % 4;}
		}

		public int FavorTokenCount
		{
			get
			{
				return favorTokens.Value ?? 0;
			}
		}

		public int GiftTokenCount
		{
			get
			{
				return giftTokens.Value ?? 0;
			}
		}

		public int PavilionCount
		{
			get
			{
				return pavilions.Value ?? 0;
			}
		}

		public int TurnsRemaining
		{
			get
			{
				return turnsRemaining.Value ?? 0;
			}
		}

		/// <summary>
		/// The player's level; the AI players carry their difficulty level here.
		/// </summary>
		public int Level
		{
			get
			{
				return level.Value ?? 0;
			}
		}

		public override string ToString ()
		{
			// Leaves out TurnsRemaining, Level and PlacedTileThisTurn.
			return "PlayerData Name="+Name+" Orient="+Orientation+" Favor="+FavorTokenCount+" Gift="+GiftTokenCount+" Pavilion="+PavilionCount;
		}

		public override ulong Version
		{
			get
			{
				return base.Version + name.Version + orientation.Version + favorTokens.Version + turnsRemaining.Version + giftTokens.Version + pavilions.Version + level.Version;
			}
		}
	}
}
