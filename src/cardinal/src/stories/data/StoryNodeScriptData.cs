using cardinal.src.stories.messages;
using solnerex.core.attributes;
using solnerex.core.data.composition;

namespace cardinal.src.stories.data {
/// <summary>
/// The node's dialog lines (speaker and text), in order.
/// </summary>
public class StoryNodeScriptData : DataComponent
	{
		private readonly StoryNodeDialogDisplay[] lines;

		public StoryNodeScriptData (ReadOnlyAttributes attributes)
			: this (attributes.GetAttribute<StoryNodeDialogDisplay[]> (hydra.attributes.HydraAttributes.StoryNodeScriptDisplay).Value)
		{
		}

		private StoryNodeScriptData (StoryNodeDialogDisplay[] lines)
		{
			// A missing attribute gives no lines.
			this.lines = lines ?? new StoryNodeDialogDisplay[0];
		}

		public int Length
		{
			get { return lines.Length; }
		}

		public StoryNodeDialogDisplay this[int index]
		{
			get { return lines[index]; }
		}

		/// <summary>
		/// A copy not attached to any composition, holding the same lines.
		/// </summary>
		public StoryNodeScriptData Clone ()
		{
			return new StoryNodeScriptData ((StoryNodeDialogDisplay[])lines.Clone ());
		}
	}
}
