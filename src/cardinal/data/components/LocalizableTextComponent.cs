/*
 * Data component that wraps a LocalizableText so renderers can read its display text; every
 * LocalizedText read asks the wrapped text again.
 */
using solnerex.core.data.composition;
using solnerex.core.localization;

namespace cardinal.data.components
{
    public class LocalizableTextComponent : DataComponent 
    {
        readonly LocalizableText text;
        public LocalizableTextComponent(LocalizableText text) => this.text = text;

        public string LocalizedText => text.DisplayText;
    }
}
