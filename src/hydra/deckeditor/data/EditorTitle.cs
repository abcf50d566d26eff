/*
 * Picks the deck editor's title text from the composition's current editor mode. The mode
 * component is looked up once, when this component is attached, and every read of Title switches
 * on that mode's current value, so a mode change shows up on the next read without attaching
 * again.
 */
using solnerex.core.data.composition;
using solnerex.core.localization;

namespace hydra.deckeditor.data
{
    public class EditorTitle : DataComponent
    {
        /// <summary>
        /// Static and built once, so every instance hands back the same LocalizedString objects
        /// rather than making new ones on each read.
        /// </summary>
        private static LocalizedString questTitle = new LocalizedString("deckbuilder.ui.title.adventure.quest");
        private static LocalizedString conquestTitle = new LocalizedString("deckbuilder.ui.title.adventure.conquest");
        private static LocalizedString chaosTitle = new LocalizedString("deckbuilder.ui.title.adventure.chaos");
        private static LocalizedString defaultTitle = new LocalizedString("deckbuilder.ui.title.edit");

        private DeckEditorMode mode;

        public EditorTitle()
        {
        }

        /// <summary>
        /// The DeckEditorMode must already be attached to the composition, or Title will throw on a
        /// null mode.
        /// </summary>
        protected override void attaching(DataComposition composition)
        {
            base.attaching(composition);
            mode = composition.GetOne<DeckEditorMode>();
        }

        public LocalizedString Title
        {
            get
            {
                switch (mode.CurrentMode)
                {
                    case DeckEditorModes.Quest:
                        return questTitle;
                    case DeckEditorModes.Conquest:
                        return conquestTitle;
                    case DeckEditorModes.Chaos:
                        return chaosTitle;

                    // Any unlisted mode gets the generic edit title.
                    default:
                        return defaultTitle;
                }
            }
        }
    }
}
