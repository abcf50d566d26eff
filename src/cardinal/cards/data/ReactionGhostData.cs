using System;

using solnerex.core.data.composition;

//Enables cards in a ghostly manner when they should be enabled. 
namespace cardinal.cards.data {
	public class ReactionGhostData: DataComponent, IVersionedModel {
		public ReactionGhostData() {
			IsReaction = false;
			Version = 0;
		}

		public bool IsReaction {
			get {
				return isReaction;
			}

			// The version goes up on every assignment, even when the value is the same, so
			// observers refresh each time.
			set {
				isReaction = value;
				//We've been updated, so increment the version
				Version += 1;
			}
		}
		
		private bool isReaction;

		public ulong Version { get; private set; }
	}
}
