/*
 * Applies the inspector's alpha value to every live particle of the listed particle systems
 * whenever that value changes. Update compares alpha with the last applied value. For each system,
 * it copies the particles into a shared buffer, overwrites their alpha and writes them back.
 */
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.ui {
    internal class ParticleAlpha : MonoBehaviour {
	    private ParticleSystem.Particle[] cachedParticles;
		
		[SerializeField]
		private ParticleSystem[] particleSystems = null;
		
		[SerializeField]
		private float alpha = 0f;
		/// <summary>
		/// Starting at -1 makes the first Update apply the default alpha of 0.
		/// </summary>
		private float cachedAlpha = -1f;

		private void Update() {
			if(alpha != cachedAlpha) {
			    for(int ind = 0; ind < particleSystems.Length; ind++) {
			        ParticleSystem.Particle[] particleArray = GetParticleArray(particleSystems[ind].maxParticles);
  			        int particleCount = particleSystems[ind].GetParticles(particleArray);

			        for(int pind = 0; pind < particleCount; pind++) {
			        	Color32 color = particleArray[pind].color;
			        	// Alpha is clamped to 0..1 and scaled to a byte; for example, 0.5 gives
			        	// 127 because the cast truncates 127.5.
			        	color.a = (byte)(Mathf.Clamp01(alpha) * 255f);
			        	particleArray[pind].color = color;
			        }

			        particleSystems[ind].SetParticles(particleArray, particleCount);
			    }

				cachedAlpha = alpha;
			}
		}
		
		private ParticleSystem.Particle[] GetParticleArray(int maxParticles) {
		    if(cachedParticles == null || cachedParticles.Length < maxParticles) {
		        cachedParticles = new ParticleSystem.Particle[maxParticles];
	        }

            return cachedParticles;
		}

	}
}
