/*
 * Registry mapping string names to factory functions that create tip resolvers.
 */
using System.Collections.Generic;
using solnerex.core.tips.resolvers;

namespace solnerex.core.tips {
    public interface ITipRegistry {
        IDictionary<string,System.Func<ITipResolver>> Generators { get; }
    }
}
