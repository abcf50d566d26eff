/*
 * Handler that leaves the friend challenge scene. Only when the current scene is FriendChallenge
 * does it clear the landing model and change to the main menu; in any other scene it does nothing.
 */
using cardinal.src.landing;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.providers;
using UnityEngine;

namespace cardinal.src.social
{
    public class CancelFriendChallengeBackToLandingOnSelect : MonoBehaviour
    {
        public void Event_CancelFriendChallengeBackToLanding()
        {
            var currentScene = DataProvider.Get<SceneChangeModel>().CurrentScene;
            if (currentScene == SceneName.FriendChallenge)
            {
                var model = Finder.FindOrThrow<LandingModel>();
                model.Clear();
                CommandUtil.Execute(new ChangeScene(SceneName.MainMenu));
            }
        }
    }
}
