/*
 * Holds a card's keyword set and turns it into a comma-separated, styled line of localized keyword
 * names plus a list of search tokens. KeywordText and SearchTokens call updateText, which
 * regenerates both only when Version, combining the set's version with the localizer's, differs
 * from the version the text was built at. generateText drops blacklisted keywords, and
 * getKeywordLine insertion-sorts the rest by localized name, keeps Invalid first, and wraps the
 * joined names in the Style's rich-text tags. Clone passes the current text and its version to the
 * copy so it need not rebuild.
 */
using System;
using System.Collections.Generic;
using System.Text;
using cardinal.data;
using solnerex.core.attributes;
using solnerex.core.data.composition;
using solnerex.core.util;
using UnityEngine;
using hydra.attributes;
using hydra.enums;

public class HydraKeywordData : AttributeAsSet<Keywords>,
                                IHasCachedData
{
    protected const string SEPARATOR = ", ";

    /// <summary>
    /// Keywords left out of the keyword line; because search tokens are collected while sorting the
    /// displayed keywords, these are absent from SearchTokens too.
    /// </summary>
    protected static readonly HashSet<Keywords> displayBlacklist = new HashSet<Keywords>(KeywordComparer.Default)
                                                                 {
                                                                     Keywords.Activate,
                                                                     Keywords.Summon,
                                                                     Keywords.Indestructible,
                                                                     Keywords.Invalid,
                                                                     Keywords.LastGasp,
                                                                     Keywords.Ongoing,
                                                                     Keywords.Rout,
                                                                     Keywords.Safestrike,
                                                                     Keywords.Trap,
                                                                     Keywords.VFX,
                                                                     Keywords.Pilfer,
                                                                     Keywords.Slay,
                                                                     Keywords.BeastForm,
                                                                 };

    private ulong textGeneratedAtVersion;

    private string keywordText;

    /// <summary>
    /// Bold with a fixed colour; it is a protected, non-readonly field, so subclasses can replace
    /// it.
    /// </summary>
    protected Style keywordStyle = new Style()
                                   {
                                       Color = ColorUtil.RGB(233, 224, 205),
                                       FontStyle = FontStyle.Bold,
                                   };

    private readonly HashSet<Keywords> displayedKeywords = new HashSet<Keywords>(KeywordComparer.Default);

    /// <summary>
    /// Working list for one getKeywordLine call; it is emptied at the end of each call.
    /// </summary>
    private readonly List<Tuple<Keywords, string>> sortedKeywordStringPairs = new List<Tuple<Keywords, string>>();

    /// <summary>
    /// Static and shared by all instances; getKeywordLine resets its length before returning, on
    /// both the empty and the non-empty path.
    /// </summary>
    private static readonly StringBuilder lineBuilder = new StringBuilder();

    private readonly IList<string> searchTokens = new List<string>();

    public HydraKeywordData(ReadOnlyAttributes attributes)
        : base(attributes.GetAttribute<Keywords[]>(HydraAttributes.HydraKeywordList),
               KeywordComparer.Default)
    {
    }

    public override DataComponent Clone()
    {
        var clone = (HydraKeywordData) base.Clone();

        // Brings this instance's text up to date first, so the clone receives text that matches
        // the version handed over with it.
        updateText();
        clone.HandoffTextInfo(keywordText, textGeneratedAtVersion);

        return clone;
    }

    public void HandoffTextInfo(string text, ulong version)
    {
        keywordText = text;
        textGeneratedAtVersion = version;
    }

    void IHasCachedData.Clear()
    {
        textGeneratedAtVersion = 0;
        // Resetting the version to 0 makes updateText regenerate on the next access.
        searchTokens.Clear();
        keywordText = String.Empty;
    }

    protected void updateText()
    {
        if (Version != textGeneratedAtVersion)
        {
            // Tokens are cleared before generateText because addKeywordInsertSort appends to them
            // during generation.
            searchTokens.Clear();
            keywordText = generateText();
            textGeneratedAtVersion = Version;
        }
    }

    public IList<string> SearchTokens
    {
        get
        {
            updateText();

            return searchTokens;
        }
    }

    protected virtual string generateText()
    {
        displayedKeywords.Clear();
        // Works on a copy of collection, so removing the blacklisted keywords leaves the base set
        // unchanged.
        displayedKeywords.UnionWith(collection);
        displayedKeywords.ExceptWith(displayBlacklist);
        return getKeywordLine(displayedKeywords, displayedKeywords.Count, keywordStyle);
    }

    protected String getKeywordLine(IEnumerable<Keywords> keywords, int totalCount, Style style)
    {
        var line = String.Empty;

        // With no keywords, no tags are emitted and an empty string is returned.
        if (totalCount > 0)
        {
            sortedKeywordStringPairs.Clear();

            if (style != null)
            {
                lineBuilder.Append(style.GetOpenTags());
            }

            foreach (var kw in keywords)
            {
                addKeywordInsertSort(kw);
            }

            for (var i = 0; i < sortedKeywordStringPairs.Count; ++i)
            {
                lineBuilder.Append(getTextForKeywordStringPair(sortedKeywordStringPairs[i]));

                // The separator goes only between names, so no trailing comma precedes the close
                // tags.
                if (i < sortedKeywordStringPairs.Count - 1)
                {
                    lineBuilder.Append(SEPARATOR);
                }
            }

            if (style != null)
            {
                lineBuilder.Append(style.GetCloseTags());
            }

            line = lineBuilder.ToString();
        }

        lineBuilder.Length = 0;
        sortedKeywordStringPairs.Clear();

        return line;
    }

    protected virtual void addKeywordInsertSort(Keywords kw)
    {
        // Every keyword passed here becomes a search token in its localized form, with its case
        // kept.
        var kwString = EnumUtil.LocalizeValue(kw);
        searchTokens.Add(kwString);

        var pair = new Tuple<Keywords, string>(kw, kwString);

        if (sortedKeywordStringPairs.Count == 0)
        {
            sortedKeywordStringPairs.Add(pair);
            return;
        }

        // Invalid is always placed first, and later keywords never go before it because the scan
        // below skips Invalid entries.
        if (kw == Keywords.Invalid)
        {
            sortedKeywordStringPairs.Insert(0, pair);
            return;
        }

        var inserted = false;

        for (var i = 0; i < sortedKeywordStringPairs.Count; ++i)
        {
            var currentKeyword = sortedKeywordStringPairs[i];

            // Inserts before the first non-Invalid entry whose name sorts after the new one, using
            // String.Compare's culture-sensitive ordering. Example: with [Invalid, b], adding a
            // skips index 0 as Invalid, finds a < b at index 1, giving [Invalid, a, b]. A name
            // equal to an existing one goes after it.
            if (currentKeyword.Item1 != Keywords.Invalid && String.Compare(pair.Item2, currentKeyword.Item2) < 0)
            {
                inserted = true;
                sortedKeywordStringPairs.Insert(i, pair);
                break;
            }
        }

        if (!inserted)
        {
            sortedKeywordStringPairs.Add(pair);
        }
    }

    /// <summary>
    /// Subclasses can override this to decorate each name; the base returns the localized name
    /// unchanged.
    /// </summary>
    protected virtual string getTextForKeywordStringPair(Tuple<Keywords, string> pair)
    {
        return pair.Item2;
    }

    public string KeywordText
    {
        get
        {
            updateText();
            return keywordText;
        }
    }

    public override ulong Version
    {
        // Adding the localizer's version makes a language change regenerate the text.
        get { return base.Version + L.Localizer.Version; }
    }

    [Serializable]
    public class Style
    {
        private readonly StringBuilder builder = new StringBuilder();

        public Color? Color;

        public FontStyle FontStyle;

        public string GetOpenTags()
        {
            if (Color.HasValue) builder.Append("<color=").Append(StringUtil.ToHex24(Color.Value)).Append(">");
            // Opening order is colour, bold, italic, and GetCloseTags emits the reverse so the
            // tags nest properly; bold with a colour gives a color tag then <b>, closed by </b>
            // then </color>.
            if (FontStyle == FontStyle.Bold || FontStyle == FontStyle.BoldAndItalic) builder.Append("<b>");
            if (FontStyle == FontStyle.Italic || FontStyle == FontStyle.BoldAndItalic) builder.Append("<i>");

            var result = builder.ToString();
            // The builder is reset after each call so GetOpenTags and GetCloseTags can share it.
            builder.Length = 0;

            return result;
        }

        public string GetCloseTags()
        {
            if (FontStyle == FontStyle.Italic || FontStyle == FontStyle.BoldAndItalic) builder.Append("</i>");
            if (FontStyle == FontStyle.Bold || FontStyle == FontStyle.BoldAndItalic) builder.Append("</b>");
            if (Color.HasValue) builder.Append("</color>");

            var result = builder.ToString();
            builder.Length = 0;

            return result;
        }

        public string Wrap(string value)
        {
            return GetOpenTags() + value + GetCloseTags();
        }
    }

}
