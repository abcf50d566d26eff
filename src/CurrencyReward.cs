/*
 * Reward definition that adds no fields or behavior to its base.
 */
using solnerex.core.archetypes;
using solnerex.core.deck;
using solnerex.core.products;
using JsonFx.Json;

public class CurrencyReward : RewardDefinition
{
    public CurrencyReward() {}
}
