/*
 * Plays the end-of-match sequence: a victory or defeat fanfare, clearing the playmat, and a loaded
 * effect camera, then waits on the scene's match end animator. Skip requests are remembered and
 * passed to that animator once it has been found.
 */
using cardinal.match.persistedEffects;
using cardinal.src.match.commands.misc;
using cardinal.src.match.matchEnd;
using solnerex.core;
using solnerex.core.commands;
using System.Collections;
using UnityEngine;

public class MatchEndEffects : MonoBehaviour {
    [SerializeField]
    private string victoryFanfare = "Music_win";
    [SerializeField]
    private string defeatFanfare = "Music_defeat";
    [SerializeField]
    private string victory;
    [SerializeField]
    private string defeat;
    [SerializeField]
    public float winLossShowDuration = 1.5f;
    [SerializeField]
    public float levelUpShowDuration = 1.5f;
    [SerializeField]
    public float rankShowDuration = 5.0f;


    [SerializeField]
    private GameObject[] hideOnComplete;
    [SerializeField]
    private GameObject[] hideOnCompleteMinSpec;

    private PlaySFX fanfareAudioToPlay;

    public bool Completed { get; private set; }

    private MatchEndAnimator matchEndAnimator;

    public bool IntroComplete {
        get { return matchEndAnimator != null && matchEndAnimator.IntroComplete; }
    }

    /// <summary>
    /// Play is not an iterator, so the object is activated as soon as Play is called, while the
    /// returned sequence runs only when the caller enumerates it.
    /// </summary>
    public IEnumerator Play(bool isVictory) {
        gameObject.SetActive(true);
        return play(isVictory);
    }

    public string GetFanfare(bool isVictory) {
        return isVictory ? victoryFanfare : defeatFanfare;
    }

    public void ClearPlaymat() {
        CommandUtil.Execute(new ClearLaneIllustrations());
        if (hideOnComplete != null) {
            foreach (var item in hideOnComplete) {
                item.SetActive(false);
            }
        }
        // The min-spec objects are hidden only at quality levels 0 and 1.
        if (hideOnCompleteMinSpec != null && QualitySettings.GetQualityLevel() <= 1) {
            foreach (var item in hideOnCompleteMinSpec) {
                item.SetActive(false);
            }
        }
        Finder.FindOrThrow<PersistedEffects>().gameObject.SetActive(false);
    }

    private IEnumerator play(bool isVictory) {
        Completed = false;
        fanfareAudioToPlay = new PlaySFX(GetFanfare(isVictory));
        CommandUtil.Execute(fanfareAudioToPlay);
        ClearPlaymat();
        GameObject effectCamera = null;
        if (isVictory) {
            effectCamera = (GameObject)Instantiate(Resources.Load(victory));
        } else {
            effectCamera = (GameObject)Instantiate(Resources.Load(defeat));
        }
        effectCamera.transform.SetParent(transform);
        // FindOrThrow throws if there is no match end animator, and IntroComplete stays false
        // until this assignment.
        Finder.FindOrThrow(out matchEndAnimator);
        matchEndAnimator.MatchEndFanfarePlaying = true;
        matchEndAnimator.MatchEndFanfare = fanfareAudioToPlay;
        while (!IntroComplete) {
            yield return null;
        }
        // After the intro, the wait ends when the fanfare finishes or when winLossShowDuration has
        // elapsed; with Time.time at 10 and the default 1.5, it ends by 11.5.
        float endTime = Time.time + winLossShowDuration;
        while (fanfareAudioToPlay != null && !fanfareAudioToPlay.Completed && Time.time < endTime) {
            yield return null;
        }
        // A Skip called before the animator was found is applied here.
        skipIfNeeded();
        Completed = true;
        if (fanfareAudioToPlay != null) {
            // The fanfare is skipped here whether or not it has already finished.
            fanfareAudioToPlay.Skip();
        }
        matchEndAnimator.MatchEndFanfarePlaying = false;
    }

    private bool skipRequested;
    private bool skipped;

    public void Skip() {
        skipRequested = true;
        skipIfNeeded();
    }

    /// <summary>
    /// Passes a pending skip on at most once, and only after the animator has been found; skipped
    /// is never reset, so later Skip calls have no further effect.
    /// </summary>
    private void skipIfNeeded() {
        if (skipRequested && !skipped && matchEndAnimator != null) {
            matchEndAnimator.Skip();
            skipped = true;
        }
    }
}
