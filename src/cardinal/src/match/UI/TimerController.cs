/*
 * Bridges a PlayerTimer model to the TimerAnimator: it pushes the serialized trigger time into the
 * model, and on each dirty update compares IsTimerDisplayActive with the last seen value to start
 * or end the countdown only on a change.
 */
using solnerex.core;

using UnityEngine;

namespace cardinal.src.match.UI
{
	[RequireComponent( typeof( TimerAnimator ) )]
	public class TimerController : VersionedSubscriber<data.PlayerTimer>
	{
		[SerializeField]
		private float triggerTime = 30;

		private TimerAnimator timerAnim;

		private bool previousActive = false;

		protected override void start()
		{
			base.start();
			timerAnim = GetComponent<TimerAnimator>();
			
		}

		public bool IsActive
		{
			get
			{
				return model != null ? model.IsTimerDisplayActive : false;
			}
		}

		protected override void modelChanged()
		{
			base.modelChanged();

			model.TriggerTime = triggerTime;
		}

		protected override void update()
		{
			base.update();

			// In the editor the value is pushed every update so inspector edits apply during play.
			if ( Application.isEditor && model != null )
			{
				model.TriggerTime = triggerTime;
			}
		}

		protected override void dirtyUpdate( )
		{
			var active = model.IsTimerDisplayActive;
			
			if ( !active )
			{
				if ( previousActive )
				{
					timerAnim.End( model.CurrentSeconds );
				}
			}
			else if ( !previousActive )
			{
				timerAnim.BeginCountDown( model.CurrentSeconds );
			}
			previousActive = active;
		}
	}
}
