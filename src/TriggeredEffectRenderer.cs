/*
 * Replays a particle effect each time the triggered model changes, skipping the very first update
 * so nothing plays on subscription.
 */
using cardinal.card.data;
using solnerex.core.match;
using UnityEngine;

public class TriggeredEffectRenderer : VersionedSubscriber<TriggeredComponent>
{
	[SerializeField] private ParticleSystem effect = null;

	private bool first = true;

	protected override void onEnable()
	{
		base.onEnable();
		effect.Stop();
	}

	protected override void dirtyUpdate()
	{
		if (first)
		{
			first = false;
		}
		else
		{
			this.effect.Clear();
			this.effect.Play();
		}
	}
}
