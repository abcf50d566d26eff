/*
 * Decides whether a deck may be used in a given format. A deck with a shadow-for value is locked
 * and valid for no format. Otherwise, when session options enable validation, the format must
 * appear among the parsed validated-for strings; when validation is off, every format passes. The
 * parsed formats are cached and reparsed only when that attribute's version changes.
 */
using System;
using System.Collections.Generic;

using solnerex.core.attributes;
using solnerex.core.data.composition;
using solnerex.core.localization;
using solnerex.core.deck;

using hydra.enums;

using cardinal.src;
using cardinal.src.data;
using cardinal.data;


public class DeckValidationData : VersionedDataComponent
{
    private readonly ISessionOptions sessionOptions;
    private readonly ReadOnlyAttribute<string[]> validatedForAttribute;
	private readonly ReadOnlyAttribute<DeckID> shadowForAttribute;
	private readonly ReadOnlyAttribute<LocalizableText> descriptionAttribute;

	public DeckValidationData(ReadOnlyAttribute<string[]> validatedForAttribute, ReadOnlyAttribute<DeckID> shadowAttribute, 
		                             ReadOnlyAttribute<LocalizableText> descriptionAttribute, ISessionOptions sessionOptions)
	{
		this.sessionOptions = sessionOptions;
		this.validatedForAttribute = validatedForAttribute;
		this.shadowForAttribute = shadowAttribute;
		this.descriptionAttribute = descriptionAttribute;
	}

	public override ulong Version
	{
		get
		{
			// The session options version is included, so switching validation on or off also
			// changes this version.
			return base.Version 
                + this.validatedForAttribute.Version
	            + this.shadowForAttribute.Version
	            + this.descriptionAttribute.Version
                + this.sessionOptions.Version;
		}
	}

	/// <summary>
	/// Starts at 0, so the first check against any other attribute version triggers a parse.
	/// </summary>
	ulong cachedFormats = 0;
	private readonly HashSet<DeckFormat> unsafeValidFormats = new HashSet<DeckFormat>(DeckFormatComparer.Default);
	/// <summary>
	/// Reads through this property refresh first. Reading unsafeValidFormats directly can return
	/// stale contents.
	/// </summary>
	private HashSet<DeckFormat> validFormats
	{
		get
		{
			this.updateValidFormats();
			return this.unsafeValidFormats;
		}
	}
    
	private void updateValidFormats()
	{
		if (this.cachedFormats != this.validatedForAttribute.Version)
		{
			this.cachedFormats = this.validatedForAttribute.Version;
			this.unsafeValidFormats.Clear();

			if (this.validatedForAttribute.Value != null)
			{
				foreach (string format in this.validatedForAttribute.Value)
				{
					DeckFormat df;
					// Strings that do not parse as a DeckFormat are dropped, so ["X", "unknown"]
					// yields only the formats that parse.
					if (EnumUtil.TryParse<DeckFormat>(format, out df))
					{
						this.unsafeValidFormats.Add(df);
					}
				}
			}
		}
	}

	public bool IsValidFor(DeckFormat format)
	{
		// Locking is checked first, so a locked deck is invalid even when validation is disabled.
		if (this.Locked)
		{
			return false;
		}
        else if (this.sessionOptions.DeckValidationEnabled)
		{
			this.updateValidFormats();
			return this.validFormats.Contains(format);
		}
        else
        {
            return true;    
        }
	}
    
	public bool Locked
	{
		get
		{
			// Any non-null shadow-for deck ID locks the deck.
			return this.shadowForAttribute.Value != null;
		}
	}

    public LocalizedString LockReason
    {
        get
        {
            return this.descriptionAttribute.Value;
        }
    }
}
