namespace phoenix
{
    using System.Collections;
    using solnerex.core.commands;
    using UnityEngine;

    /// <summary>
    /// Flush logging before application exit.
    /// </summary>
    internal class CrashHack : MonoBehaviour
    {
        /// <inheritdoc cref="MonoBehaviour.OnApplicationQuit"/>
        private void OnApplicationQuit()
        {
            // The first quit is cancelled so logging gets a frame to finish writing.
            Application.CancelQuit();
            // Destroying this object first means the second quit does not land here again and
            // cancel itself.
            Destroy(this.gameObject);
            CommandUtil.Execute(this.DelayedQuit());
        }

        /// <summary>
        /// Command coroutine to give file access a chance to finish.
        /// </summary>
        /// <returns>Data yielding coroutine.</returns>
        private IEnumerator DelayedQuit()
        {
            // One frame of delay before quitting.
            yield return null;

            // Quit for real this time.
            Application.Quit();
        }
    }
}
