/*
 * Works out when a card becomes available. A null interval makes a plain card with no date or
 * session lookup. Otherwise the class reads the DireEpoch and AvailabilityInterval session options
 * and marks the card as monthly. It then stores the epoch advanced by the interval count plus one,
 * in months or in ten-minute steps. IsAvailable compares that stored time with the time the caller
 * passes in.
 */
using System;
using System.Collections.Generic;
using solnerex.core;
using solnerex.core.data.composition;
using solnerex.core.session;
using solnerex.core.wargServer;


namespace cardinal.src.cardsScreen.data
{
	class MonthlyCardAvailability : DataComponent
	{
		private enum Interval
		{
			Month,
			TenMinutes
		}


		public bool IsMonthlyCard { get { return isMonthlyCard; } }
		public WargTime AvailableDateTime { get { return availableDateTime; } }


		private WargTime availableDateTime;
		private readonly SessionProvider session;
		private bool isMonthlyCard = false;


		public MonthlyCardAvailability(int? availableAtInterval)
		{
			if(availableAtInterval == null)
			{
				session = null;
				return; // just a card. don't bother parsing or allowing the data to drive card generation.
			}

			Finder.FindOrThrow(out session);
			ReadOnlyDictionary<string, string> options = session.Session.Options;
			WargTime direEpoch = getEpoch(options);
			Interval interval = getInterval(options);
			isMonthlyCard = true;
			availableDateTime = getAvailableTime(direEpoch, interval, availableAtInterval.Value);
		}

		public bool IsAvailable(WargTime now)
		{
			// The comparison is strict, so at exactly the available time the card still counts as
			// unavailable.
			return availableDateTime < now;
		}

		private WargTime getEpoch(IDictionary<string, string> options)
		{
			string direEpoch;
			long epochMilliseconds;
			WargTime epoch;
			const string DIRE_EPOCH = "DireEpoch";

			// A missing, unparsable or non-positive DireEpoch falls back to an epoch of 0
			// milliseconds.
			if(options.TryGetValue(DIRE_EPOCH, out direEpoch) && 
				long.TryParse(direEpoch, out epochMilliseconds) && epochMilliseconds > 0)
			{
				epoch = WargTime.FromMilliseconds(epochMilliseconds);
			}
			else
			{
				epoch = WargTime.FromMilliseconds(0);
			}

			return epoch;
		}

		private Interval getInterval(IDictionary<string, string> options)
		{
			Interval interval;
			string rawInterval;

			// Only the exact text "10 Minutes" selects ten-minute steps; any other value, or no
			// value, means months.
			if(options.TryGetValue("AvailabilityInterval", out rawInterval) && rawInterval == "10 Minutes")
			{
				interval = Interval.TenMinutes;
			}
			else
			{
				interval = Interval.Month;
			}
			
			return interval;
		}

		private WargTime getAvailableTime(WargTime direEpoch, Interval interval, int availableAfterInterval)
		{
			WargTime availableTime;

			// A negative count makes the card available from the epoch itself.
			if(availableAfterInterval < 0)
			{
				availableTime = direEpoch;
			}
			else
			{
				// Count 0 becomes one step after the epoch. With ten-minute steps, 0 gives epoch
				// plus 10 minutes and 2 gives epoch plus 30 minutes; with months, 0 gives epoch
				// plus one month.
				availableAfterInterval++;

				if(interval == Interval.TenMinutes)
				{
					availableTime = direEpoch + TimeSpan.FromMinutes(10 * availableAfterInterval);
				}
				else
				{
					availableTime = direEpoch.AddMonths(availableAfterInterval);
				}
			}

			return availableTime;
		}
	}
}
