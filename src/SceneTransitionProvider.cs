/*
 * Coordinates scene-change animations across registered handlers, each of which names a numbered
 * layer for fading in and one for fading out. FadeIn walks layers 0 to 9 upward and FadeOut walks
 * 10 down to 0. At each layer it starts every matching handler through the shared CommandExecutor,
 * then yields frames until all of them report complete before moving on. GetSceneTransitionType
 * maps a destination scene to the transition style that callers pass to FadeOut.
 */
using System.Collections;
using System.Collections.Generic;
using cardinal;
using cardinal.src.scenes;
using solnerex.core.commands;
using UnityEngine;
 
public enum SceneTransitionType
{
    FadeToBlack, Playmat, Deckbuilder, Scroll, OptionsFade, Mulligan, DraftScreen3, DraftScreen4, DisplayCase
}

public class SceneTransitionProvider : MonoBehaviour {

    private CommandExecutor executor;

    private List<IHandleSceneTransition> transitions = new List<IHandleSceneTransition>();

	public void RegisterSceneTransition(IHandleSceneTransition transition)
    {
        // The executor is only assigned here, but the fade loops call it only for handlers in the
        // list, so an empty list never touches it.
        executor = solnerex.core.Finder.FindOrThrow<CommandExecutor>();
		transitions.Add(transition);
	}
	public void UnregisterSceneTransition(IHandleSceneTransition transition)
    {
		transitions.Remove(transition);
	}

    public IEnumerator FadeIn()
    {
        // Only layers 0 through 9 are visited, so a handler whose FadeInLayer falls outside that
        // range is neither started nor waited on.
        for (int i = 0; i < 10; i++)
        {
            // Execute scene fade-ins for this layer in parallel
            foreach (IHandleSceneTransition t in transitions)
            {
                if (t.FadeInLayer == i)
                {
                    executor.Execute(t.FadeIn());
                }
            }

            // wait for all scene fade-ins in this layer to complete
            bool doneWithFadeIns = false;
            int waitFrames = 0;
            // Polls once per frame and stops scanning at the first unfinished handler; once past
            // 1000 frames it logs that handler's type every frame but keeps waiting with no time
            // limit.
            while (!doneWithFadeIns)
            {
                doneWithFadeIns = true;
                foreach (IHandleSceneTransition t in transitions)
                {
                    if (!t.FadeInComplete && t.FadeInLayer == i)
                    {
                        if (waitFrames > 1000)
                        {
                            Debug.LogWarning("Intro is waiting on: " + t.GetType());
                        }
                        doneWithFadeIns = false;
                        break;
                    }
                }
                // Yields only while something is still pending, so layers with no handlers, or
                // with handlers that finish at once, cost no frame at all.
                if (!doneWithFadeIns)
                {
                    yield return null;
                    waitFrames++;
                }
            }
        }
    }
 
    public IEnumerator FadeOut(SceneTransitionType targetSceneType)
    {
        // Counts down through 11 layers, 10 to 0 inclusive, so a handler on layer 10 fades out
        // first.
        for (int i = 10; i >= 0; i--)
        {
            // Execute scene fade-outs for this layer in parallel
            foreach (IHandleSceneTransition t in transitions)
            {
                if (t.FadeOutLayer == i)
                {
                    executor.Execute(t.FadeOut(targetSceneType));
                }
            }
 
            // wait for all scene fade-outs in this layer to complete
            bool doneWithFadeOuts = false;
            int waitFrames = 0;
            while (!doneWithFadeOuts)
            {
                doneWithFadeOuts = true;
                foreach (IHandleSceneTransition t in transitions)
                {
                    if (!t.FadeOutComplete && t.FadeOutLayer == i)
                    {
                        if (waitFrames > 1000)
                        {
                            Debug.LogWarning("Outro is waiting on: " + t.GetType());
                        }
                        doneWithFadeOuts = false;
                        break;
                    }
                }
                // Unlike FadeIn, this yields even when the layer is already done, so every layer
                // takes at least one frame and a full fade-out spans at least 11 frames.
                yield return null;
                waitFrames++;
            }
        }
    }

    public void ClearTransitions()
    {
        transitions.Clear();
    }

    public bool hasTransitions()
    {
        return transitions.Count > 0;
    }

    /// <summary>
    /// Unlisted scenes fall to the default, like the splash group, so only FadeToBlack,
    /// Deckbuilder, Scroll and Playmat can come out of this mapping.
    /// </summary>
    public static SceneTransitionType GetSceneTransitionType(SceneName scene)
    {
        SceneTransitionType result = SceneTransitionType.FadeToBlack;
        switch (scene)
        {
            case SceneName.DeckSelector:
                result = SceneTransitionType.Deckbuilder;
                break;
            case SceneName.Adventure:
            case SceneName.Campaign:
            case SceneName.Landing:
            case SceneName.OpenPack:
            case SceneName.Store:
                result = SceneTransitionType.Scroll;
                break;
            case SceneName.Splash1:
            case SceneName.Splash2:
            case SceneName.ConventionDemo:
            case SceneName.ScreenOrientation:
                result = SceneTransitionType.FadeToBlack;
                break;
            case SceneName.Match:
                result = SceneTransitionType.Playmat;
                break;
            default:
                result = SceneTransitionType.FadeToBlack;
                break;
        }
        return result;
    }
}
