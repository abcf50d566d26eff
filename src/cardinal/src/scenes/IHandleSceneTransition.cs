/*
 * Joins the screen intro and outro transition handlers into one contract with no members of its
 * own.
 */
using System.Collections;
using cardinal.account;
using solnerex.core.account;
using solnerex.core.match;

namespace cardinal.src.scenes {
    public interface IHandleSceneTransition : IHandleScreenIntroTransition, IHandleScreenOutroTransition {
    }
}
