using System.Collections.Generic;
using solnerex.core.data.providers;
using solnerex.core.match;
using hydra.match;
using UnityEngine;

/// <summary>
/// Base for per-card match area effects. Once the match data is initialized, each frame runs
/// updateAreaCards, then updateAnimations, then removes effects whose card is no longer in
/// areaCards, so subclasses only fill areaCards and effects.
/// </summary>
public abstract class MatchAreaEffects<T> : MonoBehaviour where T : EffectAnimator {
    [SerializeField]
    protected T effectPrefab;

    public abstract bool InTransition { get; }

    protected readonly Dictionary<EntityComponent, T> effects = new Dictionary<EntityComponent, T>();
    protected readonly HashSet<EntityComponent> areaCards = new HashSet<EntityComponent>();
    private readonly HashSet<EntityComponent> staleEffects = new HashSet<EntityComponent>();
    protected HydraEntities entities;
    protected HydraMatchData match;

    protected abstract void updateAreaCards();

    protected abstract void updateAnimations();

    private void Start() {
        DataProvider.Get(out match);
    }

    private void Update() {
        if (match.Initialized) {
            updateAreaCards();
            updateAnimations();
            removeStaleLaneEffects();
        }
    }

    /// <summary>
    /// A card with no effect gets the identity transform.
    /// </summary>
    public LocalTransform GetTransform(EntityComponent card) {
        LocalTransform result;
        if (effects.TryGetValue(card, out T effect)) {
            result = effect.GetTransform();
        } else {
            result = LocalTransform.IdentityTransform;
        }
        return result;
    }

    private void removeStaleLaneEffects() {
        staleEffects.Clear();
        // Keys are copied into staleEffects first because effects cannot be changed while it is
        // being enumerated; reusing the set avoids a new allocation each frame.
        foreach (KeyValuePair<EntityComponent, T> pair in effects) {
            staleEffects.Add(pair.Key);
        }
        staleEffects.NonAllocatingExceptWith(areaCards);
        foreach (EntityComponent card in staleEffects) {
            T effect = effects[card];
            GameObjectUtil.Destroy(effect.gameObject);
            effects.Remove(card);
        }
    }
}
