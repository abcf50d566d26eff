/*
 * Finds a ParticleSystem on this object or its children, leaves it stopped and looping after
 * startup, and lets callers restart or stop it.
 */
using UnityEngine;
using System.Collections;

public class LoopingParticle : MonoBehaviour {
	private ParticleSystem particles;

	private IEnumerator Start(){
		particles = GetComponent<ParticleSystem>();
		if(particles == null) {
			particles = GetComponentInChildren<ParticleSystem>();
		}
		// Stop and Clear run one frame after Start, so anything emitted on the first frame is
		// discarded.
		yield return null;
		if(particles != null) {
			particles.Stop();
			particles.Clear();
			particles.loop = true;
		}
	}

	public void Stop(){
		if(particles != null){
			particles.Stop();
		}
	}

	public void Play(){
		if(particles == null){
			return;
		}
		// Clearing first makes Play restart from an empty system.
		particles.Stop();
		particles.Clear();
		particles.Play();
	}
}
