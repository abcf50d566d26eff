using System;
using solnerex.core.match;

namespace cardinal.match.selection
{
	/// <summary>
	/// A selection offer runs once, starting from INITIAL. The public methods check the run state
	/// and the button permissions, then pass each action to the subclass.
	/// </summary>
	public abstract class OfferLogic
	{
		private readonly ISelectionPermissions permissions;

		protected OfferLogic(ISelectionPermissions permissions)
		{
			this.permissions = permissions;
		}

		public RunStates RunState { get; protected set; }

		public bool Running { get { return RunState == RunStates.Running; } }

		/// <summary>Cancels the selection.</summary>
		public void Cancel()
		{
			if(RunState != RunStates.Running)
				throw new NotRunning();
			if(!permissions.AllowCancel)
				throw new PermissionDenied();
			cancel();
		}

		/// <summary>Confirms the selection.</summary>
		public void Confirm()
		{
			if(RunState != RunStates.Running)
				throw new NotRunning();
			if(!permissions.AllowConfirm)
				throw new PermissionDenied();
			confirm();
		}

		/// <summary>Passes on making any more selections.</summary>
		public void Pass()
		{
			if(RunState != RunStates.Running)
				throw new NotRunning();
			if(!permissions.AllowPass)
				throw new PermissionDenied();
			pass();
		}

		/// <summary>Selects an entity.</summary>
		public void Select(EntityID entity)
		{
			if(RunState != RunStates.Running)
				throw new NotRunning();
			// Selecting needs no permission, only a running offer.
			select(entity);
		}

		/// <summary>Begins the selection with a clean state.</summary>
		public void Execute()
		{
			// Only an offer still in INITIAL can start, so one that is running, completed or
			// terminated can never be restarted.
			if(RunState != RunStates.INITIAL)
				throw new AlreadyRunning();
			// Reset runs first and the state is Running before execute, so the subclass starts
			// clean and the public actions pass the state check from inside execute.
			reset();
			RunState = RunStates.Running;
			execute();
		}

		/// <summary>Ensures the offer is terminated.</summary>
		public void Terminate()
		{
			// There is no state check here, so end runs even if the offer never started or has
			// already ended.
			end();
			RunState = RunStates.Terminated;
		}

		/// <summary>Called to cancel the selection.</summary>
		protected abstract void cancel();
		/// <summary>Called to confirm the selection.</summary>
		protected abstract void confirm();
		/// <summary>Called to completely terminate the offer.</summary>
		protected abstract void end();
		/// <summary>Called to start the selection.</summary>
		protected abstract void execute();
		/// <summary>Called to pass on making any more selections.</summary>
		protected abstract void pass();
		/// <summary>Called to reset for a clean state.</summary>
		protected abstract void reset();
		/// <summary>Called to select the entity.</summary>
		protected abstract void select(EntityID entity);

		public class AlreadyRunning : InvalidOperationException
		{
			public AlreadyRunning() : base("Offer already running.") { }
		}

		public class NotRunning : InvalidOperationException
		{
			public NotRunning() : base("Offer not running.") { }
		}

		public class PermissionDenied : InvalidOperationException
		{
			public PermissionDenied() : base("Permission denied.") { }
		}

		#region States

		/// <summary>
		/// Completed is never set in this class; subclasses set it through the protected setter.
		/// </summary>
		public enum RunStates
		{
			INITIAL = 0,
			Running,
			Completed,
			Terminated
		}

		#endregion // States
	}
}
