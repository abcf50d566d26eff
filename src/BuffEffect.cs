/*
 * Plays a particle loop, and a sound when the loop starts, each time the model's integer value
 * rises above a positive earlier value. Any other update stops and clears the loop. A model change
 * forgets the earlier value.
 */
using UnityEngine;
using solnerex.core.localization;
using cardinal.src.audio;

public abstract class BuffEffect<T> : VersionedSubscriber<T> where T : AttributeComponent<int?>
{
	[SerializeField]
	protected ParticleSystem loop;

	[SerializeField]
	string sound = string.Empty;

	[SerializeField]
	bool soundFollowsTransform;

	int? previousValue;

	protected override void modelChanged()
	{
        base.modelChanged();
		previousValue = null;
	}

	protected override void onDisable()
    {
		if (loop != null)
		{
			loop.Stop();
			loop.Clear();   
		}
		base.onDisable();
    }

	private void Awake()
	{
		loop.Stop();
		loop.Clear();
	}

	protected override void dirtyUpdate()
	{
		// If previousValue is null, these lifted comparisons give false, so the first value after
		// a model change is only recorded. For example, 2→3 plays, while 0→1 and 3→3 stop the
		// loop.
		bool play = model.Value.HasValue &&
			model.Value.Value > previousValue &&
			previousValue > 0;

		if (play)
		{
			play = previousValue != null;
		}

		previousValue = model.Value;
		if (play != loop.isPlaying)
		{
			if (play)
			{
				if (soundFollowsTransform)
				{
					AudioUtil.Play(sound, transform);
				}
				else
				{
					AudioUtil.Play(sound, transform.position);
				}
				loop.Play();
			}
			else
			{
				loop.Stop();
				loop.Clear();
			}
		}
	}
}
