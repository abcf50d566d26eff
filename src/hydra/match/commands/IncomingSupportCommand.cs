using System.Collections;
using solnerex.core.commands;
using solnerex.core.match;

namespace hydra.match.commands
{
	/// <summary>
	/// A support card moving into its player's support area: plays its move animation until it
	/// has arrived.
	/// </summary>
	public class IncomingSupportCommand : Command
	{
		private readonly Command move;
		private readonly EntityComponent support;
		private readonly bool isPlayer1;

		public IncomingSupportCommand(Command move, EntityComponent support, bool isPlayer1)
		{
			this.move = move;
			this.support = support;
			this.isPlayer1 = isPlayer1;
		}

		protected override IEnumerator execute()
		{
			while (move.MoveNext()) {
			    yield return move.Current;
			}
		}
	}
}
