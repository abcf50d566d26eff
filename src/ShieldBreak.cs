/*
 * Plays a one-shot break particle effect, destroys the shield object forcedDelay seconds in, and
 * sets Complete once the particle duration has passed. For example, a duration of 1 and a delay of
 * 0.25 destroy the shield at 0.25 and complete at 1.
 */
using System.Collections;
using UnityEngine;

public class ShieldBreak : MonoBehaviour {
    public ParticleSystem BreakParticles;

    [SerializeField]
    private float forcedDelay = 0.25f;

    public bool Complete { get; private set; }

    private void Awake() {
        BreakParticles.Stop();
        var main = BreakParticles.main;
        main.loop = false;
        Complete = false;
    }

    public void Run(GameObject shieldToDestroy) {
        StartCoroutine(run(shieldToDestroy));
    }

    private IEnumerator run(GameObject shieldToDestroy) {
        BreakParticles.Play();
        yield return new WaitForSeconds(forcedDelay);
        Object.Destroy(shieldToDestroy);
        yield return new WaitForSeconds(BreakParticles.main.duration - forcedDelay);
        Complete = true;
    }
}
