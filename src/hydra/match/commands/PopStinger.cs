using System.Collections;
using solnerex.core;
using solnerex.core.commands;
using cardinal.src.match.animations;

namespace hydra.match.commands
{
	/// <summary>
	/// Pops the playmat's stinger prompt for a presented card; NONE shows nothing.
	/// </summary>
	public class PopStinger : Command
	{
		private readonly StartPresentCommand.Stinger stinger;

		public PopStinger(StartPresentCommand.Stinger stinger)
		{
			this.stinger = stinger;
		}

		protected override IEnumerator execute()
		{
			if (stinger != StartPresentCommand.Stinger.NONE)
			{
				Finder.FindOrThrow<MatchPrompts>().Surge();
			}
			yield break;
		}
	}
}
