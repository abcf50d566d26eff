// Stand-in for the game engine's MonoBehaviour: a scripted component whose Awake, OnEnable,
// Start, Update, LateUpdate, OnDisable and OnDestroy are called by the frame loop (PlayerLoop),
// and which runs coroutines.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        internal override void ResetLifecycle()
        {
            awoken = false;
            started = false;
            destroyed = false;
        }

        /// <summary>
        /// Runs the routine up to its first yield at once, then once a frame from the loop.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine(this, routine);
            PlayerLoop.Start(coroutine);
            return coroutine;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
                routine.Stop();
        }

        public void StopCoroutine(IEnumerator routine)
        {
            PlayerLoop.StopCoroutines(this, routine);
        }

        public void StopAllCoroutines()
        {
            PlayerLoop.StopCoroutines(this, null);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
