namespace solnerex.core.tips.data {
    /// <summary>
    /// A tip as the server describes it; an ITipResolver is given one and tells whether it is met.
    /// </summary>
    public class TipData {
    }
}
