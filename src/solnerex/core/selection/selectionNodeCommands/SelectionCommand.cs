using System.Collections;

using solnerex.core.match.selection;

using solnerex.core.commands;

namespace solnerex.core.selection.selectionNodeCommands
{
	public abstract class SelectionCommand<T> : SelectionCommand
		where T : class, ISelectionNode
	{
		public SelectionCommand(SelectionCommand previous, bool fromCancel) : base(previous, fromCancel) { }
		
		/// <summary>
		/// Null when the current choice is not a T.
		/// </summary>
		protected T Node { get { return base.Node as T; } }
	}
	
	public abstract class SelectionCommand : Command
	{
		readonly SelectionCommand previous;
		readonly CommandExecutor executor;
		bool finished = false;
		readonly Selection selection;
		
		/// <summary>
		/// Create a SelectionCommad
		/// </summary>
		/// <param name="previous">Command instance of the previous node (or null if no previous node)</param>
		/// <param name="fromCancel">Is the transition from previous to current the result of a cancel?</param>
		protected SelectionCommand(SelectionCommand previous, bool fromCancel)
		{
			InIdle = false;
			Cancelled = false;
			executor = Finder.FindOrThrow<CommandExecutor>();
			selection = Finder.FindOrThrow<Selection>();
			// Building a successor ends the previous command. Exactly one of Cancelled and
			// finished is set, so previous.Finished becomes true either way, and Cancelled picks
			// its exit path.
			if(previous != null)
			{
				this.previous = previous;
				previous.Cancelled = fromCancel;
				previous.finished = !fromCancel;
			}
		}
		
		protected ISelectionNode Node { get { return selection.CurrentChoice; } }
		
		protected bool Cancelled { get; private set; }
		
		public bool InIdle { get; private set; }
		
		public bool Finished { get { return finished || Cancelled; } }
		
		protected sealed override IEnumerator execute()
		{
			// The previous command's exit always completes before this command's enter. After a
			// cancel, both the exit and the enter use the cancel variants.
			if(previous == null)
			{
				yield return executor.Execute(enterFromAdvance());
			}
			else if(previous.Cancelled)
			{
				yield return executor.Execute(previous.exitFromCancel());
				yield return executor.Execute(enterFromCancel());
			}
			else
			{
				yield return executor.Execute(previous.exitFromAdvance());
				yield return executor.Execute(enterFromAdvance());
			}
			// Set only after enter has finished. The factory waits for this before switching, so a
			// node change during enter is handled later.
			InIdle = true;
			yield return executor.Execute(idle());
		}
		
		/// <summary>
		/// Command always executing as long as the command is being executed
		/// (without waiting for any events like BindingActionTriggered)
		/// </summary>
		/// <returns>CommandEnumerator to execute continuously</returns>
		protected virtual IEnumerator idle() { yield break; }
		
		protected virtual IEnumerator enterFromAdvance() { yield break; }
		
		protected virtual IEnumerator exitFromAdvance() { yield break; }
		
		/// <summary>
		/// Cancel variants default to the advance versions; override them only where a cancel must
		/// behave differently.
		/// </summary>
		protected virtual IEnumerator enterFromCancel() { return enterFromAdvance(); }
		
		protected virtual IEnumerator exitFromCancel() { return exitFromAdvance(); }
	}
}
