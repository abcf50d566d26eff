using System.Collections.Generic;
using cardinal.renderer.configData;
using solnerex.core.data.composition;
using solnerex.core.rendererManagement;
using solnerex.core.rendererManagement.configData;
using UnityEngine;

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

    /// <summary>
    /// A card that is no entity, drawn in the mode under the parent, for measuring the cards an
    /// area will hold.
    /// </summary>
    public static KeyValuePair<DataComposition, VisibilityConfiguration> GetFauxCard(ModeData.DisplayMode mode, Transform parent)
    {
        var config = RendererManager.Get().ConfigFactory.GetConfiguration();
        config.GetOne<ModeData>().Mode = mode;
        config.GetOne<HierarchyData>().Parent = parent;
        return new KeyValuePair<DataComposition, VisibilityConfiguration>(new DataComposition(), config);
    }

    /// <summary>
    /// Where and whether the card of a render configuration is drawn.
    /// </summary>
    public static VisibilityConfiguration GetVisibility(this DataComposition config)
    {
        return config.GetOne<VisibilityConfiguration>();
    }
}
