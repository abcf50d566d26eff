/*
 * Collects Unity log messages from any thread and replays them on the main thread. handleLog
 * queues each message under a lock. Update then moves the queued messages out and passes each one
 * through the LogProcessor components on the same object, in order, before raising
 * logMessageReceived. Awake subscribes to the threaded log callback and gathers the processors;
 * OnDestroy unsubscribes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace solnerex.core.util
{
    public class LogDispatcher : MonoBehaviour
    {
        private LogProcessor[] processors;

        private readonly Queue<LogEntry> pending = new Queue<LogEntry>();
        /// <summary>
        /// Used only inside Update: pending is drained into it so the lock is held briefly and
        /// processors run outside it.
        /// </summary>
        private readonly Queue<LogEntry> temp = new Queue<LogEntry>();
        private struct LogEntry
        {
            public string Log;
            public string Stack;
            public LogType Type;
        }
        private void Awake()
        {
            Application.logMessageReceivedThreaded += new Application.LogCallback(handleLog);
            // Processors are gathered once, so LogProcessor components added later are never
            // called.
            processors = base.GetComponents<LogProcessor>();
        }
        private void OnDestroy()
        {
            // A fresh delegate still unsubscribes, because delegates compare equal by target and
            // method.
            Application.logMessageReceivedThreaded -= new Application.LogCallback(handleLog);
        }
        private void handleLog(string logString, string stackTrace, LogType type)
        {
            // The callback can fire on worker threads, so every access to pending is locked.
            lock (pending)
            {
                pending.Enqueue(new LogEntry
                {
                    Log = logString,
                    Stack = stackTrace,
                    Type = type
                });
            }
        }
        private void Update()
        {
            lock (pending)
            {
                while (pending.Count > 0)
                {
                    temp.Enqueue(pending.Dequeue());
                }
            }
            while (temp.Count > 0)
            {
                LogEntry logEntry = temp.Dequeue();
                if (this.processors != null && this.processors.Length > 0)
                {
                    foreach (LogProcessor p in processors)
                    {
                        // Each processor receives the entry as modified by the processors before
                        // it.
                        p.ProcessLog(ref logEntry.Log, ref logEntry.Stack, ref logEntry.Type);
                    }
                }
                logMessageReceived(logEntry.Log, logEntry.Stack, logEntry.Type);
            }
        }
        /// <summary>
        /// The empty default handler means the event can be raised even with no subscribers.
        /// </summary>
        public event Application.LogCallback logMessageReceived = delegate(string logString, string stackTrace, LogType type)
        {
            return;
        };
    }
}
