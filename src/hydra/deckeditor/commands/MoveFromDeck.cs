/*
 * Removes one card from the deck being edited, passing three gates in turn. A tutorial, if
 * present, may deny the removal; then the scene's validator must allow it. Finally, the model's
 * MoveFromDeck must report success before the move sound plays.
 */
using solnerex.core;
using solnerex.core.archetypes;
using solnerex.core.commands;
using solnerex.core.localization;
using hydra.deckeditor.tutorials;
using hydra.tutorials.commands;
using System.Collections;

namespace hydra.deckeditor.commands
{
    public class MoveFromDeck : Command
    {
        private readonly DeckEditScene scene;
        private readonly ArchetypeComponent archetype;

        public MoveFromDeck(DeckEditScene scene, ArchetypeComponent archetype)
        {
            this.scene = scene;
            this.archetype = archetype;
        }

        override protected IEnumerator execute()
        {
            bool allow = true;

            if (allow && scene.Tutorial != null)
            {
                MoveFromDeckRequest request = new MoveFromDeckRequest(archetype);
                UnityEngine.Coroutine endorsement;
                scene.Tutorial.EndorseRequest(request, out endorsement);
                if (endorsement != null)
                {
                    yield return endorsement;
                }

                allow = !request.Denied;
            }

            if (allow)
            {
                LocalizedString failure;
                allow = scene.Validator.IsRemoveValid(archetype, out failure);
                // Any failure message from the validator is shown as feedback, and this command
                // waits for that feedback command to finish.
                if (failure != null) { yield return Finder.FindOrThrow<CommandExecutor>().Execute(new FailFeedbackCommand(failure)); }
            }

            // Short-circuiting leaves the model untouched when removal was not allowed; the sound
            // plays only when MoveFromDeck returns true.
            if (allow && scene.Model.MoveFromDeck(archetype.ArchetypeID))
            {
                AudioController.Play(scene.MoveFromDeckSound);
            }
        }
    }
}
