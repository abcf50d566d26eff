/*
 * Tells the server that a story node is complete by sending a CompleteStoryNode message with the
 * chosen option, then waits until any StoryStatus message arrives before finishing.
 */
using System.Collections;
using cardinal.src.stories.data;
using cardinal.src.stories.messages;
using cardinal.src.stories.messages.outgoing;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data;
using cardinal.src.campaign.cinemas;
using solnerex.core.data.composition;
using solnerex.core.session;
using cardinal.src.campaign.commands;
using cardinal.src.campaign;

namespace cardinal.src.stories.commands
{
	public class CompleteStoryNodeCommand : Command
	{
		private readonly StoryNodeComponent story;
		private readonly int choice;

		private bool waiting = true;

		public CompleteStoryNodeCommand (StoryNodeComponent story, int choice = 0)
		{
			this.story = story;
			this.choice = choice;
		}

		protected override IEnumerator execute ()
		{
			// A node that is already completed and has no children needs no message, so the
			// command ends at once.
			if (story.State == State.Completed && story.Children.Count == 0)
			{
				yield break;
			}

			SessionProvider session = null;
			Finder.FindOrThrow (out session);

			var msg = new CompleteStoryNode {NodeID = story.ID, Choice = choice};
			session.Write (msg);
			// handle ignores the message content, so the first StoryStatus of any kind received
			// after this point ends the wait.
			session.AddListener<StoryStatus> (handle);

			// Yields one frame at a time; the loop ends only when handle sets waiting to false.
			while (waiting)
			{
				yield return null;
			}

			session.RemoveListener<StoryStatus> (handle);
		}

		private void handle(StoryStatus msg)
		{
			waiting = false;
		}
	}
}
