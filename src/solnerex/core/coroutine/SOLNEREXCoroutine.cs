/*
 * Command that wraps a coroutine method and starts itself on the given MonoBehaviour as soon as it
 * is constructed. Stop halts it through that same behaviour, but only while it is neither
 * completed nor already stopped.
 */
using System.Collections;
using solnerex.core.commands;
using UnityEngine;

namespace solnerex.core.coroutine
{
    public class SOLNEREXCoroutine : ExecuteEnumerator
    {
        private readonly MonoBehaviour executor;
        
        public SOLNEREXCoroutine(MonoBehaviour executor, IEnumerator coroutineMethod) : base(coroutineMethod)
        {
            this.executor = executor;
            // StartCoroutine runs the first step at once, so execution begins before the
            // constructor returns.
            executor.StartCoroutine(this);
        }

        private bool stopped { get; set; }

        public bool Active { get { return !Completed && !stopped; } }
        
        public void Stop()
        {
            if (Active && executor != null)
            {                
                stopped = true;
                executor.StopCoroutine(this);
            }
        }
    }
}
