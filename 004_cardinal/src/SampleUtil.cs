using System.Collections.Generic;
using solnerex.core.data.composition;
using solnerex.core.rendererManagement;
using solnerex.core.rendererManagement.configData;

/// <summary>
/// Samples where the match's cards are drawn.
/// </summary>
public static class SampleUtil
{
    /// <summary>
    /// The cards as the requesters up to and including the layer place them now.
    /// </summary>
    public static IDictionary<DataComposition, VisibilityConfiguration> GetCards(MatchCardLayer layer)
    {
        return RendererManager.Get().GetCards((int)layer);
    }
}
