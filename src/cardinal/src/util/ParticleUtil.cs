/*
 * Adds an extension method that switches a particle system's emission on or off.
 */
using UnityEngine;
using solnerex.core;
using hydra.enums;
using solnerex.core.video;

namespace cardinal.src.util
{
	public static class ParticleUtil
	{
		public static void SetEmissionEnabled(this ParticleSystem particles, bool enabled)
		{

			// The module is a struct, but its setters write through to the particle system, so no
			// assignment back is needed.
			ParticleSystem.EmissionModule emission = particles.emission;
			emission.enabled = enabled;
		}
	}
}
