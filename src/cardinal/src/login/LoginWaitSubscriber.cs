/*
 * Shows the login wait on the sibling LoginQueueProgress: a Duration of zero or less shows the
 * servers as down, otherwise the queue position and duration are passed on.
 */
using cardinal.src.foyer;
using UnityEngine;

namespace cardinal.src.login
{
	[RequireComponent(typeof(LoginQueueProgress))]
	public class LoginWaitSubscriber : VersionedSubscriber<LoginWait>
	{
		LoginQueueProgress queue;

		private void Awake()
		{
			this.GetComponentOrThrow(out queue);
		}

		protected override void modelChanged()
		{
			base.modelChanged();
		}

		protected override void dirtyUpdate()
		{
			if(model.Duration <= 0)
			{
				queue.ServersAreDown();
			}
			else
			{
				queue.SetTime(model.PositionInQueue, model.Duration);
			}
		}
	}
}
