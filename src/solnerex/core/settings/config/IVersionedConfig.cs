/*
 * Versioned config lookup by string key that returns a bool and passes the string value out.
 */
namespace solnerex.core.settings.config {
    public interface IVersionedConfig : IVersionedModel {
        bool Get(string key, out string value);
    }
}
