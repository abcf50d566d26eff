/*
 * Tracks save status for an ISavableDeckEditor: an unsaved-changes flag and a cached copy of the
 * editor's CanSave, each marking the component dirty when it changes.
 */
using solnerex.core.data.composition;

namespace hydra.deckeditor.data
{
    public class DeckSave : VersionedDataComponent
    {
        public readonly ISavableDeckEditor DeckEditor;
        private bool unsavedChanges = false;
        private bool canSave = false;

        public DeckSave(ISavableDeckEditor editor)
        {
            DeckEditor = editor;
        }

        public bool UnsavedChanges
        {
            get
            {
                return unsavedChanges;
            }
            set
            {
                if (unsavedChanges != value)
                {
                    unsavedChanges = value;
                    markDirty();
                }
            }
        }

        public bool CanSave
        {
            get
            {
                // The editor is polled on each read, so the cached flag and the version follow the
                // editor's current answer.
                updateCanSave();
                return canSave;
            }
        }

        private void updateCanSave()
        {
            bool value = DeckEditor.CanSave;
            if (canSave != value)
            {
                canSave = value;
                markDirty();
            }
        }

        public override ulong Version
        {
            get
            {
                // Polling before reading base.Version lets a change in the editor's CanSave raise
                // the version that this same read returns.
                updateCanSave();
                return base.Version;
            }
        }
    }
}
