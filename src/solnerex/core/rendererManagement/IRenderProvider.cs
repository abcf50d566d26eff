using System.Collections.Generic;
using solnerex.core.data.composition;
using UnityEngine;

namespace solnerex.core.rendererManagement
{
    /// <summary>
    /// Based upon the incoming <see cref="DataComposition"/> and <see cref="solnerex.core.rendererManagement.configData.VisibilityConfiguration"/>, an <see cref="IRenderProvider"/> can calculate the bounds necessary to group the renderers and will have the ability to apply data to renderers.
    /// </summary>
    public interface IRenderProvider
    {
        /// <summary>
        /// Same data and configuration pairing as the map below, but used for bounds.
        /// </summary>
        Bounds GetBoundsForData(DataComposition data, solnerex.core.rendererManagement.configData.VisibilityConfiguration config);
        /// <summary>
        /// Keys are DataComposition, so each composition maps to one configuration per call.
        /// </summary>
        void ApplyDataToRenderers(Dictionary<DataComposition, solnerex.core.rendererManagement.configData.VisibilityConfiguration> dataMap);
    }
}
