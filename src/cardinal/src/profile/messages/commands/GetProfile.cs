using System;
using System.Collections;
using cardinal.account;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.session;

namespace cardinal.src.profile.messages.commands
{
	/// <summary>
	/// Asks the server for the profile of an account and waits for it. A disconnect before the
	/// profile arrives fails the command, and Profile stays null.
	/// </summary>
	public class GetProfile : Command, IFailable
	{
		private readonly BEAMID id;
		private ErrorInfo status = ErrorInfo.NONE;

		public GetProfile(BEAMID id)
		{
			this.id = id;
		}

		public Profile Profile { get; private set; }

		public ErrorInfo Status()
		{
			return status;
		}

		protected override IEnumerator execute()
		{
			var session = SessionProvider.Find();
			bool done = false;
			// Only the profile of the account asked for ends the wait.
			Action<Profile> onProfile = profile =>
			{
				if (id.Equals(profile.AccountID))
				{
					Profile = profile;
					done = true;
				}
			};
			Action<SessionProvider.Disconnected> onDisconnected = disconnected =>
			{
				status = ErrorInfo.DISCONNECTED;
				done = true;
			};

			session.AddListener(onProfile);
			session.AddListener(onDisconnected);
			session.Write(new outgoing.GetProfile(id));

			yield return new While(() => !done);

			session.RemoveListener(onProfile);
			session.RemoveListener(onDisconnected);
		}
	}
}
