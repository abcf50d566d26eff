using System.Collections;
using cardinal.account;
using cardinal.enums;
using cardinal.queueing.transactions;
using Cardinal.CustomConstructs;
using Cardinal.CustomConstructs.API;
using Cardinal.CustomConstructs.Enums;
using solnerex.core.account;
using solnerex.core.match;
using solnerex.core.match.entity;
using solnerex.core.match.interactions.events;
using Games.Core.Facades;
using Games.Events.LocalMessages;

/// <summary>
/// Values run from Scroll 0 to Playmat 3; FadeOut receives the target type.
/// </summary>
public enum SceneTransitionType {
    Scroll,
    Deckbuilder,
    FadeToBlack,
    Playmat
}

namespace cardinal.src.scenes {
    /// <summary>
    /// FadeOut and FadeIn are coroutines, and their Complete flags let callers poll progress
    /// between frames.
    /// </summary>
    public interface IHandleSceneTransition {
        bool FadeInComplete { get; }
        bool FadeOutComplete { get; }
        IEnumerator FadeOut(SceneTransitionType targetSceneType);
        IEnumerator FadeIn();

        int Layer { get; }
    }
}
