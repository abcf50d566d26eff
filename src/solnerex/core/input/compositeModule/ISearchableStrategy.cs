namespace solnerex.core.input.compositeModule
{
    /// <summary>
    /// A strategy of the composite input module that a StrategySearchStringAttribute can look up by
    /// its type.
    /// </summary>
    public interface ISearchableStrategy
    {
    }
}
