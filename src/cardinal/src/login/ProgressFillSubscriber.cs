using solnerex.core;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using cardinal.util;

namespace cardinal.src.login
{
	public class ProgressFillSubscriber : Subscriber<ProgressData>, ISleepTimeoutRequester
	{
		[SerializeField]
		Slider fill;

		[SerializeField]
		float minFillTime = 1; //time in seconds

		[SerializeField]
		private float delay = 1;

		float startTime = float.NaN;

		private SleepTimeoutMonitor sleepMonitor;

		private const int MIN_PROGRESS_FPS = 30;

		void Awake()
		{
			fill.value = 0;
			sleepMonitor = Finder.TryFind<SleepTimeoutMonitor>();
		}

		protected override void onDestroy()
		{
			if(sleepMonitor != null)
			{
				sleepMonitor.UnrequestSleepPrevention(this);
			}
		}

		protected override void modelChanged()
		{
			base.modelChanged();
			// Each new model restarts the delay window and asks to keep the screen awake until the
			// fill completes.
			startTime = Time.time;
			if(sleepMonitor != null)
			{
				sleepMonitor.RequestSleepPrevention(this);
			}
		}

		protected override void update()
		{
			base.update();
			if (model == null)
			{
				fill.value = 0;
			}
			else if (delay > 0 && Time.time < startTime + delay)
			{
				fill.value = 0;
			}
			else if (fill.value != model.GetPercent())
			{
				//to always fill the bar in the same amount of time, so for example a hit from mulligan to game is the same speed as
				//a first start, which is sometimes their initial login, but could also be their first login if they get logged out because they changed languages
				fill.value = Mathf.MoveTowards(fill.value, model.GetPercent(), Mathf.Min(Time.deltaTime, 1f/MIN_PROGRESS_FPS) / minFillTime);
			}
			else if (model.GetPercent() == 1)
			{
				onDone.Invoke();

				if (sleepMonitor != null)
				{
					sleepMonitor.UnrequestSleepPrevention(this);
				}
			}
		}

		[SerializeField]
		private UnityEvent _onDone = new UnityEvent();
		public UnityEvent onDone { get { return _onDone; } }
	}
}
