using cardinal.src.prefabs;
using solnerex.core.commands;
using solnerex.core.match.sequence;
using solnerex.core.match.sequence.commands;
using System;
using System.Collections.Generic;

namespace cardinal.src.match.sequences
{
	/// <summary>
	/// Base for match sequences that carry a kabbage context and pass it on to every child command
	/// that observes one.
	/// </summary>
	public abstract class CardinalSequence : SequenceCommand, IObserveContext
	{
		protected KabbageContext context { get; private set; }

		protected CardinalSequence(SequenceID id, string name, IList<Command> sequence) : base(id, name, sequence)
		{
		}

		/// <summary>
		/// A sequence whose name equals a SequenceTags member is tagged with it; any other keeps the
		/// parent context unchanged.
		/// </summary>
		protected virtual KabbageContext configureContext(KabbageContext context)
		{
			if (Name != null && Enum.IsDefined(typeof(SequenceTags), Name))
			{
				context = context.WithSequence((SequenceTags)Enum.Parse(typeof(SequenceTags), Name));
			}
			return context;
		}

		public void SetContext(KabbageContext parentContext)
		{
			// The own context is set before the loop so children receive the tagged context.
			context = configureContext(parentContext);
			foreach (Command command in sequence)
			{
				IObserveContext observeContext = command as IObserveContext;
				if (observeContext != null)
				{
					observeContext.SetContext(context);
				}
			}
		}
	}
}
