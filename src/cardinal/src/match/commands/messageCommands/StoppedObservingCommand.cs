using System.Collections;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.providers;
using solnerex.core.matchmaking.messages.incoming;

namespace cardinal.src.match.commands.messageCommands
{
    /// <summary>
    /// Once the server stops the account observing, the match scene is left for the scene the
    /// match model names; off the match scene nothing happens.
    /// </summary>
    public class StoppedObservingCommand : Command
    {
        public StoppedObservingCommand(StoppedObserving message)
        {
        }

        protected override IEnumerator execute()
        {
            if (DataProvider.Get<SceneChangeModel>().CurrentScene == SceneName.Match)
            {
                yield return new ChangeScene(MatchModel.Find().ExitToScene);
            }
        }
    }
}
