/*
 * Builds an archetype's displayed game text from its keyword line and parsed rules text, and adds
 * both versions so a change to either changes the total.
 */
using solnerex.core.archetypes;

/// <summary>
/// An archetype's game text: its keyword line, then its parsed rules text.
/// </summary>
public class ArchetypeGameText : CardGameText
{
    private readonly HydraKeywordData keywords;

    public ArchetypeGameText(ArchetypeComponent archetype, HydraKeywordData keywords)
        : base(archetype)
    {
        this.keywords = keywords;
    }

    public override string GameText
    {
        get
        {
            string keywordText = keywords.KeywordText;
            string text = parsedText;
            if (string.IsNullOrEmpty(keywordText))
                return text;
            // The newline goes in only when both parts are non-empty, so "Swift" and "Draw a
            // card." give "Swift\nDraw a card.".
            return string.IsNullOrEmpty(text) ? keywordText : keywordText + "\n" + text;
        }
    }

    public override ulong Version
    {
        get { return base.Version + keywords.Version; }
    }
}
