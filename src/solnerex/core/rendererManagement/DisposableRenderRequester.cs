/*
 * Base for objects that ask the RendererManager to render cards and stop asking once disposed. The
 * constructor resolves the manager and its configuration factory. Subclasses call Register when
 * they are ready, receive UpdateCards with a card-to-configuration map, and use getConfig to fetch
 * or add a card's entry.
 */
namespace solnerex.core.rendererManagement
{
	using configData;
	using data.composition;
    using System;
    using System.Collections.Generic;

	public abstract class DisposableRenderRequester : IRenderRequester, IDisposable
	{
        readonly IConfigurationFactory configFactory;

		bool disposed = false;

		readonly RendererManager manager;

        public int Layer { get; protected set; }

		protected DisposableRenderRequester()
		{
            manager = Finder.FindOrThrow<RendererManager>();
            configFactory = manager.ConfigFactory;
		}
		protected void Register()
		{
			manager.Register(this);
		}

        public abstract void UpdateCards(IDictionary<DataComposition, VisibilityConfiguration> cards);

		public void Dispose()
		{
			// The flag ensures repeated Dispose calls unregister only once.
			if (!disposed)
			{
				manager.Unregister(this);
				disposed = true;
			}
			GC.SuppressFinalize(this);
		}
        public VisibilityConfiguration getConfig(IDictionary<DataComposition, VisibilityConfiguration> cards, DataComposition card)
        {
            VisibilityConfiguration config;
            // A card missing from the map gets a new configuration from the factory, stored in the
            // caller's map. Later calls for the same card then return that same object.
            if (!cards.TryGetValue(card, out config))
            {
                config = configFactory.GetConfiguration();
                cards.Add(card, config);
            }
            return config;
        }
	}
}
