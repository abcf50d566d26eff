/*
 * Base for subscribers that decide a card's saturation; the public Config forwards to the
 * subclass's config to fill the given configuration.
 */
namespace game
{
    using solnerex.core;
    using game.card.config;

    public abstract class SaturationBehaviour : Subscriber
    {
        protected abstract void config(SaturationConfiguration satConfig);

        public void Config(SaturationConfiguration satConfig)
        {
            this.config(satConfig);
        }
    }
}
