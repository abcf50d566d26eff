using solnerex.core.session;

namespace cardinal.src.util
{
	/// <summary>
	/// Tells whether the game server session is connected.
	/// </summary>
	public class DisconnectionNotifier
	{
		public static readonly DisconnectionNotifier Instance = new DisconnectionNotifier();

		public bool IsConnected
		{
			get
			{
				SessionProvider session = SessionProvider.Find();
				return session.Session != null && session.Session.Active;
			}
		}
	}
}
