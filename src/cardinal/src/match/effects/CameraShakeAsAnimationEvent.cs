/*
 * Gives an animation event a Shake(int) method to call, which runs a ShakeCameraCommand with that
 * amount through CommandUtil.
 */
using UnityEngine;
using cardinal.match.commands;
using solnerex.core.commands;

namespace cardinal.src.match.effects
{
    public class CameraShakeAsAnimationEvent : MonoBehaviour {
        public void Shake(int amount) {
            CommandUtil.Execute(new ShakeCameraCommand(amount));
        }
    }
}
