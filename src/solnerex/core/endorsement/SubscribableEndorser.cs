using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace solnerex.core.endorsement
{
    /// <summary>
    /// Passes each request to every subscribed handler in turn, in the order they subscribed. A
    /// handler may deny it; the caller reads Denied once Endorse has run.
    /// </summary>
    public class SubscribableEndorser<T> : MonoBehaviour where T : Request
    {
        private readonly List<IRequestHandler<T>> handlers = new List<IRequestHandler<T>>();

        public void Subscribe(IRequestHandler<T> handler)
        {
            handlers.Add(handler);
        }

        public void Unsubscribe(IRequestHandler<T> handler)
        {
            handlers.Remove(handler);
        }

        public IEnumerator Endorse(T request)
        {
            // A handler may subscribe or unsubscribe while the request goes round.
            foreach (var handler in handlers.ToArray())
            {
                yield return handler.Handle(request);
            }
        }
    }
}
