using solnerex.core.data.composition;

namespace cardinal.src.cardsScreen.data {
    /// <summary>
    /// Tells whether the deck may be deleted and whether a delete was requested.
    /// </summary>
    public class DeleteDeckData : DataComponent {
        public readonly bool AllowDelete = false;

        /// <summary> If the user clicked on the trash and signalled that a delete deck request is pending (does not mean for certain that the deck was deleted) </summary>
        public bool DeleteRequested { get; private set; } = false;

        public DeleteDeckData(bool enabled) {
            this.AllowDelete = enabled;
            this.DeleteRequested = false;
        }

        public void RequestDelete() {
            this.DeleteRequested = true;
        }
    }
}
