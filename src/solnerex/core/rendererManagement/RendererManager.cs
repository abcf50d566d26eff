using System.Collections.Generic;
using System.Linq;
using solnerex.core.data.composition;
using solnerex.core.rendererManagement.configData;
using UnityEngine;

namespace solnerex.core.rendererManagement
{
    /// <summary>
    /// Each frame, after every Update, asks the registered requesters for their cards from the
    /// lowest layer to the highest, so higher layers override lower ones, and hands the result to
    /// the scene's render provider, when there is one.
    /// </summary>
    public class RendererManager : MonoBehaviour
    {
        private readonly List<IRenderRequester> requesters = new List<IRenderRequester>();

        private IConfigurationFactory configFactory;

        private IRenderProvider renderProvider;

        public IConfigurationFactory ConfigFactory
        {
            get { return configFactory ?? (configFactory = Finder.FindOrThrow<IConfigurationFactory>()); }
        }

        public static RendererManager Get()
        {
            return Finder.FindOrThrow<RendererManager>();
        }

        /// <summary>
        /// A requester registered twice is asked twice.
        /// </summary>
        public void Register(IRenderRequester requester)
        {
            requesters.Add(requester);
        }

        public void Unregister(IRenderRequester requester)
        {
            requesters.Remove(requester);
        }

        /// <summary>
        /// The cards as the requesters up to and including the given layer place them now. The
        /// configurations stay valid until the next render pass primes the factory.
        /// </summary>
        public IDictionary<DataComposition, VisibilityConfiguration> GetCards(int layer = int.MaxValue)
        {
            return collect(layer);
        }

        private Dictionary<DataComposition, VisibilityConfiguration> collect(int layer)
        {
            var cards = new Dictionary<DataComposition, VisibilityConfiguration>();
            // Ordered on a copy: a requester may register or unregister while it updates, and
            // requesters on one layer keep their registration order.
            foreach (IRenderRequester requester in requesters.OrderBy(r => r.Layer).ToArray())
            {
                if (requester.Layer <= layer)
                {
                    requester.UpdateCards(cards);
                }
            }
            return cards;
        }

        private void LateUpdate()
        {
            ConfigFactory.PrimeConfigurations();
            var cards = collect(int.MaxValue);
            // Without a render provider in the scene the requesters draw their cards themselves.
            if (renderProvider != null || Finder.TryFind(out renderProvider))
            {
                renderProvider.ApplyDataToRenderers(cards);
            }
        }

        /// <summary>
        /// The scene's render provider, which draws the cards and measures their prefabs.
        /// </summary>
        public IRenderProvider PrefabProvider
        {
            get { return renderProvider ?? (renderProvider = Finder.FindOrThrow<IRenderProvider>()); }
        }
    }
}
