/*
 * Holds a single versioned flag, Hinted, for the deck editor; its VersionedProperty receives
 * markDirty, which ties the flag to this component's versioning.
 */
using solnerex.core.data.composition;

namespace hydra.deckeditor
{
    public class DeckEditorHint : VersionedDataComponent
    {
        private readonly VersionedProperty<bool> _Hinted;

        public DeckEditorHint()
        {
            _Hinted = new VersionedProperty<bool>(markDirty);
        }

        public bool Hinted
        {
            get
            {
                return _Hinted.Value;
            }

            set
            {
                _Hinted.Value = value;
            }
        }
    }
}
