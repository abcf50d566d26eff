/*
 * Command that shakes the main camera by the given amount through its CameraShake component, then
 * finishes in the same step without waiting.
 */
using System.Collections;
using solnerex.core.commands;
using UnityEngine;

namespace cardinal.match.commands {
    public class ShakeCameraCommand : Command {
        private readonly int amount;

        public ShakeCameraCommand(int amount) {
            this.amount = amount;
        }
        
        protected override IEnumerator execute() {
            Camera.main.gameObject.GetComponent<CameraShake>().Shake(amount);
            yield break;
        }
    }
}
