using UnityEngine;
using cardinal.src.audio;

namespace cardinal.match.effects
{
	/// <summary>
	/// Plays a particle burst and sound when an int attribute falls below the last value seen.
	/// </summary>
	public abstract class DebuffEffect<T> : VersionedSubscriber<T> where T : AttributeComponent<int?>
	{
		[SerializeField]
		protected ParticleSystem burst;

		[SerializeField]
		string sound = string.Empty;

		int? previousValue;

		protected override void modelChanged()
		{
			base.modelChanged();
			// A new model resets the baseline, so its first value never fires the effect.
			previousValue = null;
		}

		protected override void dirtyUpdate()
		{
			// Comparisons with a null int? are false, so only a drop from a known value plays.
			if (model.Value < previousValue)
			{
				AudioUtil.Play(sound, transform.position);
				burst.Play();
			}
			previousValue = model.Value;
		}
	}
}
