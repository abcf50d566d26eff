/*
 * Reads a card's set number and localized subtitle attributes, and reports a version that is the
 * sum of both attribute versions so a change to either shows. The nested comparer treats two
 * components as equal when their set numbers match, including when both are absent.
 */
using solnerex.core.attributes;
using solnerex.core.data.composition;
using solnerex.core.localization;
using hydra.attributes;
using System.Collections.Generic;

public class HydraCardSetData : DataComponent, IVersionedModel
{
	public const int Set_Promotional = 999;
	public const int Set_MultiSetProduct = 998;

	private readonly ReadOnlyAttribute<int?> cardSet;
	private readonly ReadOnlyAttribute<LocalizableText> subset;
	public HydraCardSetData(ReadOnlyAttributes attributes)
	{
		cardSet = attributes.GetAttribute<int?>(HydraAttributes.SetNumber);
		subset = attributes.GetAttribute<LocalizableText>(HydraAttributes.HydraSubtitle);
	}

    public int? CardSet
	{
		get
		{
			return cardSet.Value;
		}
	}
	public string Subset
	{
		get
		{
			return (string)subset.Value;
		}
	}

	public ulong Version
	{
		get
		{
			return cardSet.Version + subset.Version;
		}
	}

	public class CardSetEqualityComparer : IEqualityComparer<HydraCardSetData>
	{
		public bool Equals(HydraCardSetData x, HydraCardSetData y)
		{
			int? forX = x.CardSet;
			int? forY = y.CardSet;
			// Checking HasValue as well as the defaulted value keeps a missing set distinct from
			// set 0.
			return forX.GetValueOrDefault() == forY.GetValueOrDefault() && forX.HasValue == forY.HasValue;
		}

		public int GetHashCode(HydraCardSetData obj)
		{
			return obj.CardSet.GetHashCode();
		}
	}
}
