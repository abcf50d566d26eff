using System.Collections.Generic;
using solnerex.core.data.composition;
using UnityEngine;

namespace solnerex.core.rendererManagement
{
    /// <summary>
    /// Will have an IRenderProvider that is ready to render for this object.
    /// </summary>
    public interface IRenderRequester
    {
        /// <summary>
        /// Takes IDictionary here, while IRenderProvider.ApplyDataToRenderers needs a concrete
        /// Dictionary.
        /// </summary>
        void UpdateCards(IDictionary<DataComposition, solnerex.core.rendererManagement.configData.VisibilityConfiguration> cards);
        int Layer { get; }
	}
}
