/*
 * Command that moves one archetype into the edited deck. It runs PreMoveToDeck inline, passing on
 * each of its yields, and only when that check allows the move does it ask the scene model to move
 * the card. A successful move plays the move effect and, unless shouldPlaySound is false, the move
 * sound.
 */
using System.Collections;
using solnerex.core;
using solnerex.core.archetypes;
using solnerex.core.commands;
using hydra.deckeditor.commands;

namespace cardinal.src.deckEditor.composition.commands
{
    public class MoveToDeck : Command
    {
        private readonly DeckEditScene scene;
        private readonly ArchetypeComponent archetype;
        private readonly bool shouldPlaySound;


        public MoveToDeck(DeckEditScene scene, ArchetypeComponent archetype, bool shouldPlaySound = true)
        {
            this.scene = scene;
            this.archetype = archetype;
            this.shouldPlaySound = shouldPlaySound;
        }

        protected override IEnumerator execute()
        {
            var preMove = new PreMoveToDeck(scene, archetype, false);
            // The check is stepped by hand so its waits run inside this command, and Allowed is
            // read only after it completes.
            while (preMove.MoveNext())
            {
                yield return preMove.Current;
            }

            if (preMove.Allowed)
            {
                // Effects run only when the model reports the move happened; a false return plays
                // nothing.
                if (scene.Model.MoveToDeck(archetype.ArchetypeID))
                {
                    scene.Effects.PlayMoveEffect(archetype.ArchetypeID);
                    if (shouldPlaySound)
                    {
                        AudioController.Play(scene.MoveToDeckSound);
                    }
                }
            }
        }
    }
}
