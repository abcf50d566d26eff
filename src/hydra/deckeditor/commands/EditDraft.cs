/*
 * Prepares the deck editor for an adventure. It stores the scene to leave to on the
 * EditDeckProvider, then configures that provider with the adventure mode and the picking flag,
 * and finishes after yielding one frame.
 */
using cardinal;
using cardinal.adventure;
using solnerex.core.archetypes;
using solnerex.core.commands;
using solnerex.core.data.providers;
using System.Collections;

namespace hydra.deckeditor.commands
{
    public class EditDraft : Command
    {
        private readonly AdventureModes mode;
        private readonly SceneName sceneToExitTo;
        private readonly bool isPicking;

        public EditDraft(AdventureModes mode, SceneName sceneToExitTo, bool isPicking)
        {
            this.mode = mode;
            this.sceneToExitTo = sceneToExitTo;
            this.isPicking = isPicking;
        }

        override protected IEnumerator execute()
        {
            EditDeckProvider provider = DataProvider.Get<EditDeckProvider>();
            provider.SceneToExitTo = sceneToExitTo;
            provider.ConfigureForAdventure(mode, isPicking);
            yield return null;
        }
    }
}
