/*
 * Supplies a title's display text, description and rarity: the abstract TitleData declares the
 * three values, and ConstructedTitleData returns the text and rarity given to its constructor.
 */
using solnerex.core.data.composition;
using solnerex.core.localization;
using hydra.enums;
using UnityEngine;

public class ConstructedTitleData : TitleData
{
	private readonly solnerex.core.localization.LocalizableText title;
	private readonly Rarities rarity;

	public ConstructedTitleData(solnerex.core.localization.LocalizableText title, Rarities rarity)
	{
		this.title = title;
		this.rarity = rarity;
	}

	public override string LocalizedTitle
	{
		get
		{
			return title.DisplayText;
		}
	}

	public override string LocalizedDescription
	{
		get
		{
			// Constructed titles carry no description, so callers always get null here.
			return null;
		}
	}

	public override Rarities Rarity
	{
		get
		{
			return rarity;
		}
	}
}

public abstract class TitleData : solnerex.core.data.composition.VersionedDataComponent
{
        public abstract string LocalizedTitle { get; }
        public abstract string LocalizedDescription { get; }
        public abstract Rarities Rarity { get; }
}
