using System.Collections.Generic;
using solnerex.core.data.composition;
using solnerex.core.rendererManagement.configData;
using UnityEngine;

namespace solnerex.core.rendererManagement
{
    /// <summary>
    /// A scene object that configures cards each render pass. It registers with the
    /// RendererManager at Start (or earlier, through register) and unregisters when destroyed.
    /// </summary>
    public abstract class RenderRequester : MonoBehaviour, IRenderRequester
    {
        protected RendererManager manager;

        public abstract int Layer { get; }

        private void Awake()
        {
            awake();
        }

        private void Start()
        {
            register();
            start();
        }

        private void OnDestroy()
        {
            unregister();
            onDestroy();
        }

        protected virtual void awake() {}

        protected virtual void start() {}

        protected virtual void onDestroy() {}

        protected abstract void updateCards(IDictionary<DataComposition, VisibilityConfiguration> cards);

        void IRenderRequester.UpdateCards(IDictionary<DataComposition, VisibilityConfiguration> cards)
        {
            updateCards(cards);
        }

        /// <summary>
        /// Registering twice does nothing.
        /// </summary>
        protected void register()
        {
            if (manager == null)
            {
                manager = RendererManager.Get();
                manager.Register(this);
            }
        }

        protected void unregister()
        {
            if (manager != null)
            {
                manager.Unregister(this);
                manager = null;
            }
        }

        /// <summary>
        /// The card's configuration in this pass; a card not yet in cards gets a fresh one from
        /// the manager's factory, added to cards.
        /// </summary>
        protected VisibilityConfiguration getConfig(IDictionary<DataComposition, VisibilityConfiguration> cards, IDataComposition card)
        {
            VisibilityConfiguration config;
            if (!cards.TryGetValue(card.Composition, out config))
            {
                config = RendererManager.Get().ConfigFactory.GetConfiguration();
                cards.Add(card.Composition, config);
            }
            return config;
        }
    }
}
