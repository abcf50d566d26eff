/*
 * Extension that turns any setting definition into one that accepts run-time overrides.
 */
namespace solnerex.core.settings.overridable
{
    public static class OverridableUtil
    {
        public static OverridableDefinition<T> WithOverride<T>(this ISettingDefinition<T> definition)
        {
            return new OverridableDefinition<T>(definition);
        }
    }
}
