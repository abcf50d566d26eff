/*
 * Base for sequences that pass a context down their tree of commands and look up child commands by
 * type or by keyed data. SetContext derives this sequence's context from its parent's and tags it
 * with the ZenSequenceTags member that matches the sequence name. It then hands the context to
 * each child that observes contexts, so nested sequences repeat the same step.
 */
using solnerex.core.commands;
using solnerex.core.match.sequence;
using solnerex.core.match.sequence.commands;
using solnerex.core.match.sequence.dataEffects;
using zen.src.match.sequences;
using zen.src.prefabs;
using System;
using System.Collections.Generic;

namespace cardinal.src.match.sequences
{
	public abstract class ZenSequence : SequenceCommand, IObserveZenContext
	{
		/// <summary>
		/// Stays null until SetContext runs.
		/// </summary>
		protected ZenKabbageContext context { get; private set; }

		protected ZenSequence(SequenceID id, string name, IList<Command> sequence) : base(id, name, sequence)
		{
		}

		protected T GetFirst<T>() where T : Command
		{
			foreach (Command command in sequence)
			{
				T t = command as T;
				if (t != null)
				{
					return t;
				}
			}
			return null;
		}

		protected IEnumerable<T> GetAll<T>() where T : Command
		{
			foreach (Command command in sequence)
			{
				T t = command as T;
			    if (t != null)
				    yield return t;
			}
			yield break;
		}

		/// <summary>
		/// Returns the value of the first keyed data command whose key matches. The command's type
		/// argument must be exactly T, and no match throws KeyNotFoundException.
		/// </summary>
		protected T SequenceData<T>(string key)
		{
			foreach (Command command in sequence)
			{
				KeyValueDataEffectCommand<T> keyValueDataEffectCommand = command as KeyValueDataEffectCommand<T>;
				if (keyValueDataEffectCommand != null && keyValueDataEffectCommand.Key == key)
				{
					return keyValueDataEffectCommand.Value;
				}
			}
			throw new KeyNotFoundException("Couldn't find sequenceData for " + key + " in " + GetType().Name);
		}

		protected virtual ZenKabbageContext configureContext(ZenKabbageContext context)
		{
			// The sequence name must match a member name exactly, including case.
			if (Enum.IsDefined(typeof(ZenSequenceTags), Name))
			{
				ZenSequenceTags sequence = (ZenSequenceTags)Enum.Parse(typeof(ZenSequenceTags), Name);
				context = context.WithSequence(sequence);
			}
			else
			{
				UnityEngine.Debug.LogWarning("Couldn't apply sequence tag to sequence context for " + Name + " because there is no ZenSequenceTags enum for it");
			}
			return context;
		}

		public void SetContext(ZenKabbageContext parentContext)
		{
			context = configureContext(parentContext);
			foreach (Command command in sequence)
			{
				IObserveZenContext observeZenContext = command as IObserveZenContext;
				if (observeZenContext != null)
				{
					observeZenContext.SetContext(context);
				}
			}
		}
    }
}
