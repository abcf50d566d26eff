using solnerex.core.alerts;
using solnerex.core.localization;

namespace solnerex.core.wargServer
{
	/// <summary>
	/// Tells the player the server connection was lost, with the reason's own text.
	/// </summary>
	public class DisconnectAlert : Alert
	{
		public DisconnectAlert(WargSession.DisconnectReasons reason) : base(
			new LocalizedString("solnerex.core.wardServer.disconnectAlert." + reason),
			new LocalizedString("common.dialog.ok"))
		{
		}
	}
}
