namespace zen.src.menus
{
    /// <summary>
    /// Marks a dialog shown in between others: going back passes over it.
    /// </summary>
    public interface IInterstitial
    {
    }
}
