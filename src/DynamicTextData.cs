/*
 * Holds a localized text attribute and gives subclasses that text with its dynamic tokens resolved
 * against the attribute holder. The result is cached and rebuilt only when Version changes.
 * Version sums the component's base version, the text attribute's version and the versions of
 * every attribute in the tracked set. That set is handed to the token parser on each parse. Clear
 * resets the cached version to 0 and then calls the subclass hook.
 */
using System.Collections.Generic;
using cardinal.data;
using solnerex.core;
using solnerex.core.attributes;
using solnerex.core.data.composition;
using solnerex.core.localization;
using solnerex.core.ui.text.parsing;
using solnerex.core.ui.text.parsing.nodes;
using hydra.attributes;

/// <summary>
/// Base class for dynamic text data
/// </summary>
public abstract class DynamicTextData : VersionedDataComponent, IHasCachedData
{
    private readonly IAttribute<LocalizableText> textAttribute;
    private readonly AttributeDataComponent attributeHolder;
    private ulong _parsedTextVersion;
    private string _parsedText;
    /// <summary>
    /// Attributes whose versions are added into Version; the set is passed to
    /// ParseTokenToEntityValue for every token.
    /// </summary>
    private readonly HashSet<IAttribute> trackedDynamicAttrs = new HashSet<IAttribute>();

    /// <summary>
    /// ctor for the data
    /// </summary>
    protected DynamicTextData(AttributeDataComponent attributeHolder,
        AttributeDefinition<LocalizableText> attributeDefinition)
    {
        this.attributeHolder = attributeHolder;
        textAttribute = attributeHolder.GetAttribute(attributeDefinition);
    }

    /// <summary>
    /// returns the text key localization
    /// </summary>
    public string LocaleKey
    {
        get { return textAttribute.Value != null? textAttribute.Value.ID : null; }
    }

    /// <summary>
    /// Hook for subclasses to drop their own cached state; runs after the parsed-text version has
    /// been reset.
    /// </summary>
    protected virtual void clear(){}
    
    void IHasCachedData.Clear()
    {
        _parsedTextVersion = 0;
        clear();
    }

    /// <summary>
    /// returns the parsed text
    /// </summary>
    protected string parsedText
    {
        get
        {
            string localizedText = null;
            if (_parsedTextVersion != Version)
            {
                // A missing text value or a failed localization yields an empty string, not null.
                if (textAttribute.Value != null && L.TryLocalize(textAttribute.Value.ID, out localizedText)) 
                {
                    _parsedText = DynamicTextParser.ParseText(localizedText, token=>DynamicTextParser.ParseTokenToEntityValue(token, this.trackedDynamicAttrs, HydraAttributes.Definitions, attributeHolder));
                } else {
                  _parsedText = string.Empty;
                }
                // Reads Version again after parsing, so any change the parse made to the tracked
                // set is part of the stored value.
                _parsedTextVersion = Version;
            }
            return _parsedText;
        }
    }

    /// <summary>
    /// the data is Versioned (changes when the attribs change)
    /// </summary>
    public override ulong Version
    {
        get
        {
            // Addition is on ulong and wraps on overflow; for example, base 3, text 2 and tracked
            // versions 1 and 4 give 10.
            ulong ver = base.Version + this.textAttribute.Version;
            foreach(var attr in this.trackedDynamicAttrs)
            {
                ver += attr.Version;
            }
            return ver;
        }
    }
}
