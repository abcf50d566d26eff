/*
 * Moves a given match entity from the central presentation spot back to its lane. It runs a
 * LegacyUnpresentCardCommand with the PresentCenterToLane clip through the scene's CommandExecutor
 * and finishes when that command does. The entity is found by the ID carried in the
 * ForceUnzoomEntity action.
 */
using System.Collections;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.data.providers;
using solnerex.core.eventTriggers.clientActions;
using solnerex.core;
using solnerex.core.match.commands;
using solnerex.core.rendererManagement.configData;
using UnityEngine;
using hydra.match.commands;
using hydra.match;


namespace hydra.tutorials.commands {
    public class ForceUnzoomEntityCommand : Command
    {
        private readonly ForceUnzoomEntity forceUnzoom;

        public ForceUnzoomEntityCommand(ForceUnzoomEntity forceUnzoom)
        {
            this.forceUnzoom = forceUnzoom;
        }

        protected override IEnumerator execute()
        {
            var match = DataProvider.Get<HydraMatchData>();
            var anims = CardAnimations.Get();

            //Unzoom (to lane)
            var executor = Finder.FindOrThrow<CommandExecutor>();
            AnimationClip clipOut = anims.PresentCenterToLane;
            // The cast throws if the stored entity is not a DataComposition.
            DataComposition card = (DataComposition)match.Entities.All[forceUnzoom.EntityID];
            // Cards now on the gameplay animation layer are passed in as the starting set for the
            // unpresent.
            var initial = SampleUtil.GetCards(MatchCardLayer.GameplayAnimation);
            var unpresent = new LegacyUnpresentCardCommand(initial, match.PresentCenter, card, clipOut);
            yield return executor.Execute(unpresent);
        }

    }

}
