/*
 * Command that switches to a given post-match scene by running a ChangeScene command on the found
 * CommandExecutor and waiting for that command to finish.
 */
using System.Collections;
using solnerex.core;
using solnerex.core.commands;
using UnityEngine;

namespace cardinal.src.match.commands {
    public class PostMatchHooplah : Command {
        private readonly SceneName postMatchScene;

        public PostMatchHooplah(SceneName postMatchScene) {
            this.postMatchScene = postMatchScene;
        }

        protected override IEnumerator execute() {
            var executor = Finder.FindOrThrow<CommandExecutor>();

            yield return executor.Execute(new ChangeScene(postMatchScene));
        }
    }
}
