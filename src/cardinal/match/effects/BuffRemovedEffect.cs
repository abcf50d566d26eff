using UnityEngine;
using cardinal.src.audio;

namespace cardinal.match.effects
{
	/// <summary>
	/// Plays a particle burst and sound when an int attribute's positive modifier falls or is
	/// removed.
	/// </summary>
	public abstract class BuffRemovedEffect<T> : VersionedSubscriber<T> where T : AttributeComponent<int?>
	{
		[SerializeField]
		protected ParticleSystem burst;

		[SerializeField]
		string sound = string.Empty;

		int? previousModValue;

		protected override void modelChanged()
		{
			base.modelChanged();
			// capture the modifier after the initial value has been set
			previousModValue = model.Attribute.ModValue;
		}

		protected override void dirtyUpdate()
		{
			int? modValue = model.Attribute.ModValue;
			if (previousModValue > 0 && (modValue == null || modValue < previousModValue))
			{
				AudioUtil.Play(sound, transform.position);
				burst.Play();
			}
			previousModValue = modValue;
		}
	}
}
