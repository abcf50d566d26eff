using solnerex.core.commands;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace solnerex.core.video
{
    /// <summary>
    /// Command that changes the screen resolution in stages. It first runs the PreScreenResize of
    /// every IScreenResizeHandler in the scene in parallel and waits for all of them. It then
    /// applies the new resolution and waits until the end of the frame. Finally, it calls each
    /// handler's PostScreenResize.
    /// </summary>
    public class SetResolutionCommand : Command
    {
        public SetResolutionCommand(int width, int height, bool fullScreen)
        {
            this.width = width;
            this.height = height;
            this.fullScreen = fullScreen;
        }
        protected override IEnumerator execute()
        {
            // The handlers are collected once, so the same set receives both the pre and post
            // calls.
            List<IScreenResizeHandler> handlers = GameObjectUtil.GetMonoInterfacesInScene<IScreenResizeHandler>();
            Command preResizeEnumerator = (from handler in handlers
                                           select handler.PreScreenResize().AsCommand()).Parallel();
            // Yields each step of the parallel command, which suspends this command until every
            // pre-resize routine is finished.
            foreach (object step in preResizeEnumerator)
            {
                yield return step;
            }
            Screen.SetResolution(this.width, this.height, this.fullScreen);
            // The resolution change does not take effect immediately, so the post handlers wait
            // for the end of the frame.
            yield return new WaitForEndOfFrame();
            for (int i = 0; i < handlers.Count; i++)
            {
                handlers[i].PostScreenResize();
            }
            yield break;
        }

        private readonly int width;
        private readonly int height;
        private readonly bool fullScreen;
    }
}
