/*
 * Leaves the deck editor, but only when a DeckEditScene exists. It signals the scene to exit, then
 * restores a saved previous scene state if the SceneChangeModel holds any; otherwise it changes to
 * the exit scene stored on the EditDeckProvider.
 */
using cardinal;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.providers;
using System.Collections;

namespace hydra.deckeditor.commands
{
    public class ExitDeckEditor : solnerex.core.commands.Command
    {
        override protected IEnumerator execute()
        {
            DeckEditScene scene;
            if (Finder.TryFind(out scene))
            {
                scene.SignalExit();

                var model = DataProvider.Get<SceneChangeModel>();
                if (model.PreviousStateCount > 0)
                {
                    model.RestorePreviousState();
                }
                else
                {
                    SceneName nextScene = Finder.FindOrThrow<EditDeckProvider>().SceneToExitTo;
                    yield return CommandUtil.Execute(new ChangeScene(nextScene));
                }
            }
        }
    }
}
