/*
 * Handles portal card effect messages with a command whose execution ends immediately and shows
 * nothing.
 */
using System.Collections;
using cardinal.src.match.messages.effects;
using solnerex.core.match.commands;

namespace cardinal.src.match.commands.effectCommands
{
	public class PortalCardEffectCommand : SequenceEffect<PortalCardEffect>
	{
		[MessageCommandConstructor]
		public PortalCardEffectCommand(PortalCardEffect effect) : base(effect)
		{ }

		protected override IEnumerator execute()
		{
			yield break;
		}
	}
}
