using solnerex.core;

namespace hydra.match.effects {
    /// <summary>
    /// EffectsComplete lets callers poll whether the effects have finished.
    /// </summary>
    public interface IPlayEffects : IGameObject {
        bool EffectsComplete { get; }
    }
}
