/*
 * Fires animator triggers when an integer attribute's modifier changes. A rise fires the buff
 * trigger, a drop from a positive value fires buff-off, and a drop into a negative value fires
 * debuff. The previous modifier is captured when the model is set and after each completed dirty
 * update, so every change is compared with the last stored value.
 */
namespace cardinal.src.card
{
	using UnityEngine;

	[RequireComponent(typeof(Animator))]
	public abstract class BuffAnimator<T> : VersionedSubscriber<T> where T : AttributeComponent<int?>
	{
		[SerializeField]
		private string buffTrigger;

		[SerializeField]
		private string buffOffTrigger;

		[SerializeField]
		private string debuffTrigger;

		private Animator animator;

		private int? previousModValue;

		private void Awake()
		{
			animator = GetComponent<Animator>();
		}

		protected override void modelChanged()
		{
			base.modelChanged();

			// capture the modifier after the initial value has been set
			previousModValue = model.Attribute.ModValue;
		}

		protected override void dirtyUpdate()
		{
			T currentModel = model;
			// An early return leaves previousModValue untouched, so the next change is compared
			// with the last stored value.
			if (currentModel.Value == null || model.Attribute == null)
			{
				return;
			}

			// positive trigger
			if ( (model.Attribute.ModValue != null && previousModValue != null && model.Attribute.ModValue > previousModValue) ||
				(previousModValue == null && model.Attribute.ModValue > 0) )
			{
				// Fires on a rise such as 2→3 or null→1; comparisons involving null are false, so
				// null→0 fires nothing.
				animator.SetTrigger(buffTrigger);
			}

			// positive turning off trigger
			if (((model.Attribute.ModValue != null && previousModValue != null && model.Attribute.ModValue < previousModValue) ||
			    model.Attribute.ModValue == null) && previousModValue > 0)
			{
				// Fires on changes such as 2→1 or 2→null; a previous value of 0 or null never
				// fires it.
				animator.SetTrigger(buffOffTrigger);
			}

			// negative trigger
			if (((model.Attribute.ModValue != null && previousModValue != null && model.Attribute.ModValue < previousModValue) ||
				previousModValue == null) && model.Attribute.ModValue < 0)
			{
				// Fires on changes such as null→-1 or 0→-2; 2→-1 fires this together with the
				// buff-off trigger.
				animator.SetTrigger(debuffTrigger);
			}

			previousModValue = model.Attribute.ModValue;
		}
	}
}
