/*
 * Inspector property attribute that names a strategy type. It accepts only types assignable to
 * ISearchableStrategy and rejects any other type with an InvalidOperationException.
 */
namespace solnerex.core.input.compositeModule
{
    using System;
    using UnityEngine;

    public sealed class StrategySearchStringAttribute : PropertyAttribute
    {
        public StrategySearchStringAttribute(Type strategyType)
        {
            // The check runs when the attribute is instantiated, which happens when reflection
            // reads it, not at compile time.
            if (!typeof(ISearchableStrategy).IsAssignableFrom(strategyType))
            {
                throw new InvalidOperationException(
                    string.Format(
                        "StrategySearchStringAttribute cannot be used with type {0} because it is not a searchable strategy type."
                        , strategyType));
            }

            this.StrategyType = strategyType;
        }

        public Type StrategyType { get; private set; }
    }
}
