/*
 * Fades out of this scene by running the close command of the ViewAdventureDeckButton on the same
 * object and waiting for it to finish.
 */
using solnerex.core.commands;
using System.Collections;

namespace cardinal.src.scenes.transitions
{
    public class AdventureDeckHandleSceneTransition : HandleSceneTransition
    {
        protected override IEnumerator fadeOut(SceneTransitionType targetSceneType)
        {
            yield return CommandUtil.Execute(GetComponent<ViewAdventureDeckButton>().close());
        }
    }
}
