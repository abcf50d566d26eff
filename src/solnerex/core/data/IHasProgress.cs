namespace solnerex.core.data
{
    /// <summary>
    /// Work that can tell how far along it is, from 0 to 1.
    /// </summary>
    public interface IHasProgress
    {
        float GetPercent();
    }
}
