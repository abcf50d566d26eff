using System.Collections;
using System.Collections.Generic;
using solnerex.core.commands;
using UnityEngine;

namespace solnerex.core.animation
{
    /// <summary>
    /// Receives named signals from its object's animation events ("Unblock", "Destroy", "Complete")
    /// and lets commands wait for them. A signal raised before the wait began still counts.
    /// </summary>
    public class AnimationSignal : MonoBehaviour
    {
        private readonly HashSet<string> raised = new HashSet<string>();

        /// <summary>
        /// Called by an animation event that names the signal.
        /// </summary>
        public void Signal(string signal)
        {
            raised.Add(signal);
        }

        public IEnumerator WaitForSignal(string signal)
        {
            while (!raised.Contains(signal))
            {
                yield return null;
            }
        }

        public Command GetWaitForSignal(string signal)
        {
            return WaitForSignal(signal).AsCommand();
        }
    }
}
