using solnerex.core.data.composition;

namespace solnerex.core.layout.itemlist
{
    /// <summary>
    /// Provides and releases values of type <see cref="IItemProvider"/> based on an input <see cref="DataComposition"/>. The provided provider is guaranteed to support the input data.
    /// </summary>
    public interface IProviderSource
    {
        /// <summary>
        /// Returns an <see cref="IItemProvider"/> that supports the specified data. The <see cref="SubscriptionProvider"/> is globally unique for the given data composition and guaranteed to support rendering the data specified in that composition.
        /// </summary>
        SubscriptionProvider Acquire(DataComposition data);
        /// <summary>
        /// Releases a previously acquired <see cref="SubscriptionProvider"/>.
        /// </summary>
        void Release(SubscriptionProvider provider);
    }
}
