/*
 * Locale dropdown data whose parameterless constructor chains to one that takes the LocaleProvider
 * found in the scene.
 */
using cardinal.src.localization;
using solnerex.core;
using static TextLocalization;

namespace cardinal.narthex.data
{
    public partial class LocaleDropdownData : DropdownData<Locale>
    {
        public LocaleDropdownData() : this(Finder.FindOrThrow<LocaleProvider>()) { }
    }
}
