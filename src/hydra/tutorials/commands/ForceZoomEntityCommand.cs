/*
 * Presents a match entity at the central presentation spot, playing the LaneToPresentCenter clip
 * through a PresentCardCommand run on the scene's CommandExecutor. The entity ID comes from the
 * ForceZoomEntity action. The command completes once the presentation command has run.
 */
using System.Collections;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.data.providers;
using solnerex.core.eventTriggers.clientActions;
using solnerex.core;
using solnerex.core.match.commands;
using hydra.match.commands;
using hydra.match;

namespace hydra.tutorials.commands
{ 

    public class ForceZoomEntityCommand : Command
    {
        private readonly ForceZoomEntity forceZoom;

        public ForceZoomEntityCommand(ForceZoomEntity forceZoom)
        {
            this.forceZoom = forceZoom;
        }

        protected override IEnumerator execute()
        {

            var match = DataProvider.Get<HydraMatchData>();
            var anims = CardAnimations.Get();

            //Zoom (from lane)
            var executor = Finder.FindOrThrow<CommandExecutor>();
            var clipIn = anims.LaneToPresentCenter;
            // The cast throws if the stored entity is not a DataComposition.
            var card = (DataComposition)match.Entities.All[forceZoom.EntityID];
            var present = new PresentCardCommand(match.PresentCenter, card, clipIn);
            yield return executor.Execute(present);
        }

    }


}
