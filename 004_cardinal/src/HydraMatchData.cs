using solnerex.core;
using solnerex.core.data.providers;

/// <summary>
/// The running match's data, found in the scene like the other data providers.
/// </summary>
public class HydraMatchData : DataProvider
{
    public static HydraMatchData Find()
    {
        return Finder.FindOrThrow<HydraMatchData>();
    }
}
