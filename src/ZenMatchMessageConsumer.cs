/*
 * Drains the match's incoming game messages on a Unity coroutine and passes each one, in arrival
 * order, to a Delorean that hands it to a sequence queue and a selection queue. Start builds the
 * sequence command factory, the selection model and both queues before setting Initialized. It
 * then loops while running is true, stepping each message's returned enumerator to its end before
 * taking the next message. A message whose enqueue throws is logged and, when a session is open,
 * reported to the server before the session is closed. TerminateEarly trims both the pending
 * messages and the pending commands.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using solnerex.core;
using solnerex.core.session;
using solnerex.core.data.providers;
using solnerex.core.match;
using solnerex.core.match.delorean;
using solnerex.core.match.messages;
using solnerex.core.match.commands;
using solnerex.core.commands;
using solnerex.core.account;

using solnerex.core.wargServer;
using solnerex.core.networking.wargServer.messages.outgoing;

using hydra.match.delorean;

using zen.match;
using zen.match.commands;
using zen.match.selection;
using SelectionFactory = zen.match.selection.SelectionFactory;
using solnerex.core.match.sequence.commands;

using solnerex.core.match.sequence.messages;
using solnerex.core.match.selection.messages;

using zen.enums;

[RequireComponent(typeof(CommandQueue))]
public class ZenMatchMessageConsumer : MonoBehaviour
{
    /// <summary>
    /// When false, returned enumerators stop being advanced, and the outer loop ends once the
    /// message queue has been emptied.
    /// </summary>
    private bool running = true;
	private solnerex.core.SequenceCommandFactory sequenceFactory = null;
    private SimpleGameMessageQueue messageQueue;
    public TrueTimelineMatchData SelectionModel { get; private set; }
    public bool Initialized { get; private set; }

    private DeloreanRules deloreanBlock;
    private MatchCommandQueue commandQueue;

    IEnumerator Start()
    {
        var session = Finder.FindOrThrow<SessionProvider>();

        DataProvider.Get(out messageQueue);
        commandQueue = gameObject.GetComponent<MatchCommandQueue>();
        var commandExecutor = Finder.FindOrThrow<CommandExecutor>();
        // Must run before the SequenceQueue below is built, because it creates the sequenceFactory
        // that queue is given.
        initializeDelorean();

        // An offline match played with no one logged in is viewed by no account: its selections
        // are asked of whichever of its own players is on turn.
        var accounts = AccountProvider.Find();
        SelectionModel = new TrueTimelineMatchData(accounts.Initialized ? accounts.Account.AccountID : null);
        deloreanBlock = new DeloreanRules();
        var sequenceQueue = new SequenceQueue(sequenceFactory, commandQueue, deloreanBlock, new[] { typeof(SerializedGameState) });
        var selectionQueue = new SelectionQueue(SelectionModel, commandExecutor, SelectionFactory.Instance);
        var deloreanExecutionQueues = new Delorean(new IDeloreanExecutionQueue[] { sequenceQueue, selectionQueue });
        // Set only after both queues exist, so anything polling Initialized sees a consumer that
        // can already take messages.
        Initialized = true;

        while (running)
        {
            while (messageQueue.Count > 0)
            {
                var message = messageQueue.Dequeue();

                IEnumerator subEnumerator;
                try
                {
                    // Enqueue may hand back an enumerator holding the work for this message; it is
                    // stepped below before the next message is dequeued.
                    deloreanExecutionQueues.Enqueue(message, out subEnumerator);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    if (session.Initialized)
                    {
                        // report the exception as a client error
                        string gameId = message.GameID == null ? null : message.GameID.ToString();

                        var request = new LogClientError
                            ("Delorean.Enqueue() Error", e.Message, new Dictionary<string, string>
                            {
                                { "GameID",  gameId}
                            }, false);
                        session.Write(request);
                        // then disconnect the client
                        session.Session.Close
                            (WargSession.DisconnectReasons.ClientException,
                             System.Net.Sockets.SocketError.Disconnecting);
                    }

                    // A failed message produces no work, so the loop goes straight on to the next
                    // queued message.
                    subEnumerator = null;
                }

                if (subEnumerator != null)
                {
                    // Each value the sub-enumerator yields is passed up for Unity to wait on,
                    // which keeps message handling strictly one at a time.
                    while (running && subEnumerator.MoveNext())
                        yield return subEnumerator.Current;
                }
            }
            // With the queue empty, wait one frame before checking again.
            yield return null;
        }
    }

    /// <summary>
    /// Combines the Zen sequence commands with message commands that use animationShouldIgnore as
    /// their predicate, and turns off the factory's collapse and generic-sequence warnings.
    /// </summary>
    private void initializeDelorean()
    {
        var sequences = new ZenSequenceCommands();

        var messages = new MessageCommands(animationShouldIgnore);

		sequenceFactory = new solnerex.core.SequenceCommandFactory(sequences, messages);
		sequenceFactory.WarnOnCollapse = false;
		sequenceFactory.WarnOnGenericSequence = false;
    }

    /// <summary>
    /// Static, so shared by every consumer; subclasses of these types match as well.
    /// </summary>
    static List<Type> ignoredTypes = new List<Type> 
    {
		typeof(SelectionMessage),
		typeof(SelectionFinished)
    };

    /// <summary>
    /// Returns true when msg is a SelectionMessage, a SelectionFinished or a subclass of either,
    /// and false for any other type once both entries are checked. msg must not be null, because
    /// GetType is called on it.
    /// </summary>
    private static bool animationShouldIgnore(object msg)
    {
        bool rv = false;
        Type t = msg.GetType();
        foreach( Type i in ignoredTypes ) {
            if( i.IsAssignableFrom( t ) ) {
                rv = true;
                break;
            }
        }
        return rv;
    }

    /// <summary>
    /// Both RemoveWhere calls keep what the predicate accepts: only GameEnded messages stay queued,
    /// and because commandPredicate accepts nothing, every pending command is dropped.
    /// </summary>
    public void TerminateEarly()
    {
		messageQueue.RemoveWhere(messagePredicate);

        commandQueue.RemoveWhere(commandPredicate);
    }

    private static bool messagePredicate(IGameMessage msg)
    {
		return msg is GameEnded;
    }

    private static bool commandPredicate(Command cmd)
    {
		return false;
    }
}
