/*
 * A command that applies a SetPrompt message's Enabled flag to the scene's PromptRenderer and
 * completes at once, without waiting a frame.
 */
using System.Collections;
using solnerex.core;
using solnerex.core.commands;
using zen.src.match;
using zen.src.match.monobehaviours;

namespace lotus {
	public class SetPromptCommand : Command {
		private readonly SetPrompt message;

		public SetPromptCommand(SetPrompt action) {
			this.message = action;
		}

		protected override IEnumerator execute() {
			var promptRenderer = Finder.FindOrThrow<PromptRenderer>();
			promptRenderer.SetEnabled(message.Enabled);
			yield break;
		}
	}
}
