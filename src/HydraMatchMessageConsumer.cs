/*
 * Feeds incoming match messages, one at a time, into a Delorean built from a sequence queue and a
 * selection queue, and plays out each message's wait before taking the next. The static sequence
 * command factory is built on first use and dropped on destroy, with a filter that keeps some
 * message types out of animation. The shared selection model and the DeloreanRules built on it are
 * created in Start, so they are null until Start has run. A session disconnect stops the loop, and
 * TerminateEarly asks the command queue to cut short only game-ending commands.
 */
using System;
using System.Collections.Generic;
using cardinal.preferences;
using cardinal.src.match;
using cardinal.src.match.sequences;
using solnerex.core.commands;
using solnerex.core.match.delorean;
using solnerex.core.match.selection.messages;
using solnerex.core.session;
using solnerex.core.settings.config.definitions;
using solnerex.core;
using solnerex.core.match.commands;
using UnityEngine;
using cardinal.match;
using cardinal.src.match.interaction;
using cardinal.src.match.selection;
using cardinal.src.ui.commands;
using solnerex.core.match.sequence.commands;
using solnerex.core.matchmaking.messages.incoming;
using hydra.match.delorean;
using zen.match;
using SimpleGameMessageQueue = cardinal.match.SimpleGameMessageQueue;
using solnerex.core.client;
using solnerex.core.account;
using solnerex.core.match.messages;
using System.Collections;

[RequireComponent(typeof(CommandQueue))]
public class HydraMatchMessageConsumer : MonoBehaviour
{
	private SimpleGameMessageQueue messageQueue;
	private TrueTimelineMatchData selectionModel;
	private DeloreanRules deloreanBlock;
	private MatchCommandQueue commandQueue;
	/// <summary>
	/// Cleared only by the disconnect handler, which makes both processing loops and the wait
	/// stepping in Start stop on their next check.
	/// </summary>
	private bool running = true;
	
	/// <summary>
	/// Static, so it is shared by every instance; it is built once in initializeDelorean and set
	/// back to null in OnDestroy so the next consumer builds a new one.
	/// </summary>
	private static SequenceCommandFactory sequenceFactory = null;
	
	/// <summary>
	/// Types are matched with IsAssignableFrom, so subclasses of these message types are ignored
	/// too.
	/// </summary>
	private static List<Type> ignoredTypes = new List<Type> { typeof(SelectionMessage), typeof(SelectionFinished), typeof(InteractedWithAThingEffect), typeof(StoppedObserving) };
	
	#region members

	public TrueTimelineMatchData SelectionModel
	{
		get { return selectionModel; }
	}

	/// <summary>
	/// Set to true only after the selection model and both queues exist, before the first message
	/// is dequeued.
	/// </summary>
	public bool Initialized
	{
		get;
		private set;
	}
	
	#endregion
	
	#region lifecycle
	
	/// <summary>
	/// Takes the match messages one at a time, each handed on to the sequence and selection
	/// queues, and waits for one to play out before taking the next.
	/// </summary>
	private IEnumerator Start()
	{
		var session = Finder.FindOrThrow<SessionProvider>();
		session.AddListener<SessionProvider.Disconnected>(evt => handleDisconnect());

		Finder.FindOrThrow(out messageQueue);
		commandQueue = gameObject.GetComponent<MatchCommandQueue>();
		var commandExecutor = Finder.FindOrThrow<CommandExecutor>();
		initializeDelorean();

		selectionModel = new TrueTimelineMatchData(AccountProvider.Find().Account.AccountID);
		deloreanBlock = new DeloreanRules(selectionModel);
		// The sequence queue and the selection queue share selectionModel, through deloreanBlock
		// and directly, so both see the same timeline data.
		var sequenceQueue = new SequenceQueue(sequenceFactory, commandQueue, deloreanBlock, new[] { typeof(SerializedGameState) });
		var selectionQueue = new SelectionQueue(selectionModel, commandExecutor, SelectionFactory.Instance);
		var delorean = new Delorean(new IDeloreanExecutionQueue[] { sequenceQueue, selectionQueue });
		Initialized = true;

		while (running)
		{
			while (running && messageQueue.Count > 0)
			{
				IEnumerator wait;
				try
				{
					// If Enqueue throws, the exception is logged and wait is nulled, so that
					// message is dropped and the loop moves on to the next one.
					delorean.Enqueue(messageQueue.Dequeue(), out wait);
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					wait = null;
				}
				// The wait is stepped here and each of its values is yielded, so the next message
				// is not dequeued until this one finishes or a disconnect clears running.
				while (running && wait != null && wait.MoveNext())
					yield return wait.Current;
			}
			// When the queue is empty, the loop gives up one frame before checking again.
			yield return null;
		}
	}

	private void handleDisconnect()
	{
		running = false;
	}

	private void OnDestroy()
	{
		// Resetting the static factory lets the next consumer's initializeDelorean build a fresh
		// one instead of reusing this one.
		sequenceFactory = null;
	}
	
	#endregion
	
	#region private implementation
	
	private static void initializeDelorean()
	{
	    if (sequenceFactory == null)
	    {
    		var sequenceCommands = new HydraSequenceCommands();
    		var messageCommands = new MessageCommands(animationShouldIgnore);
    		sequenceFactory = new SequenceCommandFactory(sequenceCommands, messageCommands);
    		sequenceFactory.WarnOnCollapse = false;
        	sequenceFactory.WarnOnGenericSequence = false;
    	}
	}

	/// <summary>
	/// Returns true if the message is of any listed type or derives from one, e.g. a subclass of
	/// SelectionMessage; every other message is not ignored.
	/// </summary>
	private static bool animationShouldIgnore(object msg)
	{
		bool ignoreMessage = false;
		var messageType = msg.GetType();
		foreach (var type in ignoredTypes)
		{
			if (type.IsAssignableFrom(messageType))
			{
				ignoreMessage = true;
				break;
			}     
		}
		return ignoreMessage;
	}
	
	public void TerminateEarly()
	{
		commandQueue.TerminateEarly(commandPredicate);
	}
	
	/// <summary>
	/// Recursive: a sequence passes only if all of its sub-commands pass, and an empty sequence
	/// passes. A leaf passes only if it is a game-completed or game-ended command, so a sequence of
	/// [GameEndedCommand, any other command] fails.
	/// </summary>
	private static bool commandPredicate(Command cmd)
	{
		var seq = cmd as CardinalSequence;
		if (seq != null)
		{
			bool prediction = true;
			foreach (var subCmd in seq.Sequence)
			{
				prediction = commandPredicate(subCmd);
				if (!prediction)
				{
					break;
				}
			}
			return prediction;
		}
		return cmd is HydraGameCompletedCommand || cmd is GameEndedCommand;
	}
	
	#endregion
	
	#region GUI
	
	private static readonly string DELOREAN_STOPPED = "0 mph ";
	private static readonly string DELOREAN = "88 mph";
	
	private void OnGUI()
	{
		// Debug label: it shows the running text while BlockReason is empty, otherwise the stopped
		// text followed by the reason.
		if (Prefs.DeloreanLogging)
		{
			if (string.IsNullOrEmpty(deloreanBlock.BlockReason))
			{
				GUILayout.Label(DELOREAN);
			}
			else
			{
				GUILayout.Label(string.Format("{0} {1}", DELOREAN_STOPPED, deloreanBlock.BlockReason));
			}
		}
	}
	#endregion
}
