/*
 * Holds the deck editor's current mode as a versioned property seeded with the initial mode, plus
 * an Animating field whose changes never call markDirty.
 */
using solnerex.core.data.composition;

namespace hydra.deckeditor.data
{
    public class DeckEditorMode : VersionedDataComponent
    {
        public bool Animating = false;

        private readonly VersionedProperty<DeckEditorModes> _currentMode;

        public DeckEditorMode(DeckEditorModes initialMode)
        {
            _currentMode = new VersionedProperty<DeckEditorModes>(markDirty, initialMode);
        }

        public DeckEditorModes CurrentMode
        {
            get
            {
                return _currentMode.Value;
            }

            set
            {
                _currentMode.Value = value;
            }
        }
    }
}
