/*
 * Declares the statuses a matchmaking request can report, and the interface through which a match
 * is requested, cancelled or ended with an error while its current State stays readable.
 */
using solnerex.core.session.commands;

namespace solnerex.core.matchmaking
{
	/// <summary>
	/// Requesting is first, so a defaulted Statuses value reads as Requesting.
	/// </summary>
	public enum Statuses
	{
		Requesting,
        Waiting,
        Canceling,
        Canceled,
		InGame,
        GameOver,
		Error,
		QUEUED,
		RESPONDED,
		Found,
		PLAYING,
		WaitingForMatch,
		AwaitingSetup,
		Decline,
		InMatch,
		InTeardown,
		Unknown,
		Dequeueing,
		Matched,
		NoMatchFound
    }

	public interface IMatchmakingSource : IVersionedModel
	{
        State Current { get; }
		
        State RequestMatch (IRequest request);
		void CancelRequest ();
        /// <summary>
        /// Cancel variant that returns a bool, whereas CancelRequest returns nothing.
        /// </summary>
        bool TryCancelRequest();
		
		void TerminateRequest(object error);
	}
}
