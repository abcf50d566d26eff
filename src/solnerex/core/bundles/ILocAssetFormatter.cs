namespace solnerex.core.bundles
{
    /// <summary>
    /// Turns a localization bundle's name into the name its text is requested and stored under.
    /// </summary>
    public interface ILocAssetFormatter
    {
        string Format(string bundleName);
    }
}
