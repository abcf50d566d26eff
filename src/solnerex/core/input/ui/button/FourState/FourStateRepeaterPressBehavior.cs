/*
 * Repeats clicks while a press is held instead of clicking on release. It clicks once at press
 * time, once more after initialDelay, then once per interval.
 */
using UnityEngine;

namespace solnerex.core.input.ui.button.FourState
{
	[RequireComponent(typeof(FourStateButton))]
	public class FourStateRepeaterPressBehavior : FourStatePressBehavior
	{
		[SerializeField]
		float initialDelay = .5f;
		
		[SerializeField]
		float interval = .25f;
		
		protected override bool isValidUpPress (Press press)
		{
			return false;
		}
		
		int clickCount = 0;

		protected override void update ()
		{
			base.update ();

			if(this.activePress == null)
			{
				clickCount = 0;
				return;
			}
			
			// For example, with delay 0.5 and interval 0.25 after 1.0 s held, elapsed becomes 0.5
			// past the delay and target = 2 + floor(0.5/0.25) = 4.
			float elapsed = activePress.Current.UnscaledTime - activePress.Down.UnscaledTime;
			
			bool initialTrickOver;
			int target = 1;
			
			if(initialDelay > 0)
			{
				if(elapsed > initialDelay)
				{
					elapsed -= initialDelay;
					target++;
					initialTrickOver = true;
				}
				else initialTrickOver = false;
			}
			else
			{
				initialTrickOver = true;
			}
			
			if(
				initialTrickOver &&
				interval > 0
			)
			{
				target += Mathf.FloorToInt(elapsed / interval);
			}
			
			elapsed = activePress.Current.UnscaledTime - activePress.Down.UnscaledTime;
			
			// At most one click per frame, so a slow frame catches up over the following frames.
			if(clickCount < target)
			{
				clickCount++;
				this.button.Click();
			}

		}
	}
}
