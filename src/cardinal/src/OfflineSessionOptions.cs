using System;

namespace cardinal.src
{
	public class OfflineSessionOptions : ISessionOptions, IVersionedModel
	{
		public OfflineSessionOptions()
		{
		}

		public bool DeckValidationEnabled
		{
			get { return true; }
		}

		public ulong Version
		{
			get { return 1ul; }
		}

		public bool Initialized
		{
			get { return true; }
		}

		public string LoginTheme
		{
			get { return null; }
		}
		
		public TimeSpan LeaderboardBuffer
		{
			get { return TimeSpan.Zero; }
		}
	}
}
