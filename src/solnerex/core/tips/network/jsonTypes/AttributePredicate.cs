namespace solnerex.core.tips.network.jsonTypes {
    /// <summary>
    /// One condition of a tip on attributes, as the server sends it; an ITipAttributeComparer
    /// decides whether attributes meet it.
    /// </summary>
    public class AttributePredicate {
    }
}
