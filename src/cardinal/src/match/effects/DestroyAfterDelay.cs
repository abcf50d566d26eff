/*
 * Yields a WaitForSeconds for the delay, so the command completes only after that time, then
 * destroys the target object.
 */
using System.Collections;
using solnerex.core.commands;
using UnityEngine;

namespace cardinal.src.match.effects
{
    /// <summary>
    /// Waits the delay in seconds, then destroys the object.
    /// </summary>
    public class DestroyAfterDelay : Command
    {
        private readonly GameObject target;
        private readonly float delay;

        public DestroyAfterDelay(GameObject target, float delay)
        {
            this.target = target;
            this.delay = delay;
        }

        protected override IEnumerator execute()
        {
            yield return new WaitForSeconds(delay);
            // Object.Destroy takes effect at the end of the current frame.
            Object.Destroy(target);
        }
    }
}
