/*
 * Watches a cost value and ignores the first value seen after each model change. The particle
 * instance is created on the first drop and reused after that. It is destroyed on a model change
 * or on disable, so the next drop creates a new one.
 */
using solnerex.core.util.instantiation;
using UnityEngine;

/// <summary>
/// Plays the 'cost reduced' effect when a card's cost has decreased
/// </summary>
public class CostReducedEffect : VersionedSubscriber<HydraCost>
{
    private ITriggeredInstantiator effectInstantiator;
    private ParticleSystem effectInstance;

    private bool initialized;
    private int? cost;

    private void Awake()
    {
        initialized = false;
        effectInstantiator = gameObject.GetMonoInterfaceOrThrow<ITriggeredInstantiator>();

        if (effectInstantiator == null) throw new System.InvalidOperationException(
            "CostReducedEffect requires effect instantiator.");
    }

    protected override void modelChanged()
    {
        if (effectInstance != null)
        {
            effectInstantiator.DestroyInstance();
            effectInstance = null;
        }

        // Resetting here makes the next dirtyUpdate record the new card's cost as a baseline
        // without playing anything.
        initialized = false;
        cost = null;
    }

    protected override void onDisable()
    {
        if (effectInstance != null)
        {
            effectInstantiator.DestroyInstance();
            effectInstance = null;
        }
    }

    protected override void dirtyUpdate()
    {
        if (cost != model.Value)
        {
            // Example: a cost going from 5 to 3 plays the effect; going from 3 to 5, or any change
            // to or from null, does not.
            int? prevCost = cost;
            cost = model.Value;

            if (!initialized)
            {
                // Drop out initial creation to prevent effect from playing
                initialized = true;
            }
            else if (prevCost.HasValue && cost.HasValue && prevCost.Value > cost.Value)
            {
                // Play effect only when a cost is reduced, not when increased
                playEffect();
            }
        }
    }

    private void playEffect()
    {
        if (effectInstance == null)
        {
            GameObject instance = effectInstantiator.Instantiate();
            effectInstance = instance.GetComponentInChildren<ParticleSystem>();
        }

        // Clearing before Play restarts the particles from nothing when drops come close together.
        effectInstance.Clear();
        effectInstance.Play();
    }
}
