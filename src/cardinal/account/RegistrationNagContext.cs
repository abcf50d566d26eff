/*
 * Holds the names of two events, one for registering and one for deferring, as a data component.
 * The constructor throws on a null or empty name, so both readonly fields are always non-empty.
 */
using System;
using solnerex.core.data.composition;

namespace cardinal.account
{
	public class RegistrationNagContext : DataComponent
	{
		public readonly string RegisterEvent;
		public readonly string DeferEvent;

		public RegistrationNagContext(string registerEvent, string deferEvent)
		{
			if (string.IsNullOrEmpty(registerEvent))
				throw new ArgumentNullException("registerEvent must be non-empty string");

			if (string.IsNullOrEmpty(deferEvent))
				throw new ArgumentNullException("deferEvent must be non-empty string");

			RegisterEvent = registerEvent;
			DeferEvent = deferEvent;
		}
	}
}
