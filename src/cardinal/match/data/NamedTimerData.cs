/*
 * Exposes one timer, found by Name in a list of named timers, as flat cached values. Every public
 * getter, including Version, first calls updateTimer. That method calls updateTimers, which
 * re-resolves the Timer when the sum of the list's and the timer set's versions changes.
 * updateTimer then copies the timer's state into the fields and marks the data dirty when the
 * timer's version moved and Enabled is true. Assigning timer resets the cached version so that the
 * next read copies again.
 */
using System.Linq;
using solnerex.core.attributes;
using solnerex.core.data.composition;
using solnerex.core.timers;

namespace cardinal.match.data
{
	public abstract class NamedTimerData : VersionedDataComponent
	{
		public readonly string Name;
		private readonly ReadOnlyAttribute<NamedTimer[]> timers;
		private readonly Timers allTimers;
		private bool exists;
		private bool running;
		private float rate;
		private float current;
		private float max;
		
		private Timer _timer;
		private bool _Enabled = true;
		
		private ulong cachedTimerVersion = 0;
		private ulong cachedTimersVersion = 0;
		
		public NamedTimerData(string name,Timers allTimers, ReadOnlyAttribute<NamedTimer[]> timers)
		{
			Name      = name;
			this.timers    = timers;
			this.allTimers = allTimers;
		}
		
		public bool Enabled
		{
			get { return _Enabled; }
			set
			{
				if(_Enabled != value)
				{
					_Enabled = value;
					markDirty();
				}
			}
		}
		
		public bool Exists   { get { updateTimer(); return exists; } }
		public bool Running  { get { updateTimer(); return running; } }
		public float Rate    { get { updateTimer(); return rate; } }
		public float CurrentSeconds { get { updateTimer(); return current; } }
		public float MaxSeconds     { get { updateTimer(); return max; } }
		
		public override ulong Version { get { updateTimer(); return base.Version; } }
		
		private Timer timer
		{
			get { return _timer; }
			set
			{
				_timer = value;
				resetCachedTimer();
			}
		}
		
		private void resetCachedTimer() { cachedTimerVersion = 0; }
		
		private void updateTimer()
		{
			updateTimers();
			if(timer == null)
			{
				// Only the change from existing to missing marks dirty, so repeated reads with no
				// timer don't bump the version.
				if(exists)
					markDirty();
				exists   = false;
				running  = false;
				rate     = 0;
				current  = 0;
				max      = 0;
				return;
			}
			// While disabled, the values freeze at their last copy. cachedTimerVersion is left
			// stale, so re-enabling copies fresh values on the next read.
			if(cachedTimerVersion == timer.Version || !Enabled)
				return;
			markDirty();
			cachedTimerVersion = timer.Version;
			exists   = true;
			running  = timer.Running && !timer.Paused;
			// For example, a ChangeRate of 500 gives a rate of 0.5.
			rate     = timer.ChangeRate / 1000.0f;
			current  = (float) timer.Current.TotalSeconds;
			max      = (float) timer.Max.TotalSeconds;
		}
		
		private void updateTimers()
		{
			// The sum is used as a single change key for both sources.
			var version = timers.Version + allTimers.Version;
			if(cachedTimersVersion == version)
				return;
			cachedTimersVersion = version;
			Timer namedTimer = null;
			if(timers.Value != null)
			{
				var timerData = timers.Value.FirstOrDefault(timer => timer.Name == Name);
				// namedTimer stays null until allTimers is Initialized, and the matching entry's
				// ID then indexes allTimers.All.
				if(timerData != null && allTimers.Initialized)
					namedTimer = allTimers.All[timerData.ID];
			}
			timer = namedTimer;
		}
	}
}
