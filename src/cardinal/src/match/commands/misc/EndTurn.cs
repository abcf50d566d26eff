using System.Collections;
using cardinal.match.data;
using solnerex.core.commands;

namespace cardinal.src.match.commands.misc {
	/// <summary>
	/// Shows the local player's pass as the end of their turn ahead of the server: the playmat's
	/// active player becomes the opponent, until the server's own turn change sets it.
	/// </summary>
	public class EndTurn : Command {
		protected override IEnumerator execute () {
			var match = HydraMatchData.Find ();
			match.Entities.Playmat.GetOne<PlaymatActivePlayer> ().ActivePlayer = match.Player2AccountID;
			yield break;
		}
	}
}
