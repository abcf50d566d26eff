/*
 * Holds ErrorLog entries first in, first out on a scene object that Find locates through
 * Finder.FindOrThrow.
 */
using System.Collections.Generic;
using solnerex.core;
using UnityEngine;

namespace cardinal.src.errorHandling {
    public class ErrorQueue : MonoBehaviour {
        private readonly Queue<ErrorLog> queue = new Queue<ErrorLog>();

        public int Count {
            get { return queue.Count; }
        }

        public void Enqueue(ErrorLog log) {
            queue.Enqueue(log);
        }

        /// <summary>
        /// Throws InvalidOperationException when empty, so check Count first.
        /// </summary>
        public ErrorLog Dequeue() {
            return queue.Dequeue();
        }

        public static ErrorQueue Find() {
            return Finder.FindOrThrow<ErrorQueue>();
        }
    }
}
