using System.Collections.Generic;
using cardinal.renderer.configData;
using solnerex.core.data.composition;
using solnerex.core.rendererManagement;
using solnerex.core.rendererManagement.configData;
using UnityEngine;

namespace zen.match.renderer
{
    /// <summary>
    /// The board game's configuration factory: hands out configurations (visibility, display mode,
    /// hint and parent) from a pool; those leased since the last prime return to it, back at their
    /// defaults, when PrimeConfigurations runs.
    /// </summary>
    public class ZenMatchConfiguration : MonoBehaviour, IConfigurationFactory
    {
        readonly Queue<DataComposition> pooled = new Queue<DataComposition>();
        readonly Queue<DataComposition> leased = new Queue<DataComposition>();

        public VisibilityConfiguration GetConfiguration()
        {
            var composition = pooled.Count > 0 ? pooled.Dequeue()
                : new DataComposition(new VisibilityConfiguration(), new ModeConfig(), new HintConfig(), new HierarchyData());
            leased.Enqueue(composition);
            return composition.GetOne<VisibilityConfiguration>();
        }

        public void PrimeConfigurations()
        {
            foreach (var config in leased)
            {
                config.GetOne<VisibilityConfiguration>().Show = false;
                config.GetOne<ModeConfig>().Mode = ModeConfig.DisplayMode.Lantern;
                config.GetOne<HintConfig>().Hintable = false;
                config.GetOne<HierarchyData>().Parent = null;
                pooled.Enqueue(config);
            }
            leased.Clear();
        }
    }
}
