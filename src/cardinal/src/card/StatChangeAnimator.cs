namespace cardinal.src.card
{
	using UnityEngine;

	/// <summary>
	/// Plays the animator's "Increase" or "Decrease" trigger when the card's stat goes up or down.
	/// The first value seen, and a stat with no value, play nothing.
	/// </summary>
	[RequireComponent(typeof(Animator))]
	public abstract class StatChangeAnimator<T> : VersionedSubscriber<T> where T : AttributeComponent<int?>
	{
		private int? previous;

		protected override void modelChanged()
		{
			base.modelChanged();
			previous = model != null ? model.Value : null;
		}

		protected override void dirtyUpdate()
		{
			int? current = model.Value;
			if (previous.HasValue && current.HasValue && current.Value != previous.Value)
			{
				GetComponent<Animator>().SetTrigger(current.Value > previous.Value ? "Increase" : "Decrease");
			}
			previous = current;
		}
	}
}
