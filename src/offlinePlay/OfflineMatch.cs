/*
 * Runs offline match logic as stacks of nested OfflineAction enumerators, one stack per named
 * thread. Run pushes an action onto a thread, and Continue steps the enumerator on top of that
 * stack. Each action it yields is pushed as a child that inherits the parent's context, and a
 * finished enumerator is popped so its parent resumes. When an action yields a
 * WaitForResponseAction, the thread parks under that action's counter until Write receives a
 * message with the same counter and resumes it. Run needs a parentless entity in Entities to act
 * as the playmat.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using solnerex.core;
using solnerex.core.account;
using solnerex.core.match;
using solnerex.core.match.messages;
using solnerex.core.match.selection.messages;
using solnerex.core.session;
using offlinePlay.offlineActions;
using offlinePlay.offlineContext;
using offlinePlay.offlineEntities;
using offlinePlay.offlinePlay.offlineActions.actionDecorators;
using UnityEngine;
using solnerex.core.commands;

namespace offlinePlay  {
    public abstract class OfflineMatch : MonoBehaviour, ISessionWriter {
        [SerializeField]
        private bool logging;
        /// <summary>
        /// The thread Continue is stepping or last stepped; SelectionResponse reads from it.
        /// </summary>
        private Thread activeThread;
        public Dictionary<string, object> GameOptions;

        public class Thread
        {
            /// <summary>
            /// The top of the stack is the innermost running action, paired with its live
            /// enumerator so it resumes where it last yielded.
            /// </summary>
            public readonly Stack<Tuple<OfflineAction, IEnumerator<OfflineAction>>> Stack = new Stack<Tuple<OfflineAction, IEnumerator<OfflineAction>>>();
            /// <summary>
            /// The last message Write routed to this thread, for the resumed action to read.
            /// </summary>
            public object SelectionResponse;
        }

        public abstract OfflineAction GetGameResults();
        public abstract OfflineAction GetPreAIDecisionAction(SelectionMessage selection);

        private readonly Dictionary<string, Thread> threads = new Dictionary<string, Thread>();
        /// <summary>
        /// Threads parked on a WaitForResponseAction, keyed by its Counter; Write removes the entry
        /// when it resumes that thread.
        /// </summary>
        private readonly Dictionary<int, Thread> waitingForResponses = new Dictionary<int, Thread>();
        public readonly Dictionary<EntityID, OfflineEntity> Entities = new Dictionary<EntityID, OfflineEntity>();
        public GameID GameID { get; private set; }
        public AccountID[] HumanAccountIDs { get; private set; }
        public AccountID[] AIAccountIDs { get; private set; }
        public AccountID ActiveAccountID { get; set; }
        /// <summary>
        /// True while any thread still has actions on its stack, including a thread parked waiting
        /// for a response.
        /// </summary>
        public bool Busy { get { return threads.Values.Any(@as => !@as.Stack.IsEmpty()); } }
        public readonly OfflineEventReactor EventReactor = new OfflineEventReactor();

        public object SelectionResponse {
            get {
                return activeThread == null ? null : activeThread.SelectionResponse;
            }
        }

        protected OfflineMatch() { }

        public void Configure(GameID gameID, AccountID[] humanAccountIDs, AccountID[] aiAccountIDs, Dictionary<string, object> options) {
            GameID = gameID;
            HumanAccountIDs = humanAccountIDs;
            AIAccountIDs = aiAccountIDs;
            GameOptions = options;
        }

        /// <summary>
        /// Runs the match itself on the "match" thread, the one Write and Resign fall back to.
        /// </summary>
        public void RunMatch(OfflineAction match) {
            Run("match", match);
        }

        /// <summary>
        /// Creates the named thread on first use; a new action on an existing thread is pushed
        /// above what is already there, so it runs before the older actions resume.
        /// </summary>
        public void Run(string thread, OfflineAction action) {
            if (!threads.ContainsKey(thread)) {
                threads[thread] = new Thread();
            }

            // The playmat is the first entity in Entities with no parent, and it becomes both
            // source and target of the root action's context.
            var playmat = Entities.Values.FirstOrDefault(@as => @as.Parent == null);
            if (playmat == null) {
                throw new Exception("Trying to run " + action.GetType().Name + " on thread " + thread + " with no playmat!");
            }
            action.InheritContext(new OfflineContext(playmat, playmat));
            threads[thread].Stack.Push(Tuple.Create(action, action.GetEnumerator()));
            CommandUtil.Execute(Continue(threads[thread]));
        }

        private IEnumerator Continue(Thread thread) {
            activeThread = thread;
            while (!thread.Stack.IsEmpty()) {
                if (logging) {
                    UnityEngine.Debug.Log("offline match running stack: " + string.Join(", ", thread.Stack.Select(@as => @as.Item1.GetType().Name).Reverse().ToArray()));
                    // When logging, this hands control back to whatever drives this enumerator
                    // once per step.
                    yield return null;
                }
                // Set again after the yield because another thread's Continue may have changed it
                // in the meantime.
                activeThread = thread;
                if (thread.Stack.Peek().Item2.MoveNext()) {
                    var waitForResponse = thread.Stack.Peek().Item2.Current as WaitForResponseAction;
                    if (waitForResponse != null) {
                        // The waiting action itself is not pushed, so the thread stops with its
                        // parent on top, and a later Continue from Write calls that parent's
                        // MoveNext again.
                        waitingForResponses[waitForResponse.Counter] = thread;
                        break;
                    }
                    var newAction = thread.Stack.Peek().Item2.Current;
                    newAction.InheritContext(thread.Stack.Peek().Item1);
                    thread.Stack.Push(Tuple.Create(newAction, newAction.GetEnumerator()));
                } else {
                    // A finished action is popped so its parent resumes on the next pass.
                    thread.Stack.Pop();
                }
            }
        }

        public void Write(object message) {
            // Round-tripping through JSON turns any message type into a dictionary, so the counter
            // can be looked up at value.counter.
            var serialized = JSON.Deserialize<Dictionary<string, object>>(JSON.ToJSON(message, false));
            Thread thread;
            if (serialized.ContainsKey("value")) {
                var d = serialized["value"] as Dictionary<string, object>;
                if (d != null && d.ContainsKey("counter")) {
                    var counter = (int)d["counter"];
                    // A reply to a pending selection goes to the thread parked under its counter;
                    // a counter with no parked thread throws KeyNotFoundException here.
                    thread = waitingForResponses[counter];
                    waitingForResponses.Remove(counter);
                    thread.SelectionResponse = message;
                } else {
                    // Messages without a counter resume the match thread.
                    thread = threads["match"];
                }
            } else {
                thread = threads["match"];
            }
            thread.SelectionResponse = message;
            CommandUtil.Execute(Continue(thread));
        }

        public void WriteSimpleMessage(string name) {
            UnityEngine.Debug.LogWarning("Something writing a simple message to an offline game");
        }

        public void Resign() {
            // Drops everything pending on the match thread, then runs the game-results action
            // there; the match thread must already exist.
            threads["match"].Stack.Clear();
            RunMatch(GetGameResults());
        }
    }
}
