/*
 * A prediction that reports whether it has completed and supplies a command to rewind it.
 */
using solnerex.core.commands;

namespace cardinal.match.prediction
{
	public interface IPrediction
	{
		bool Completed { get; }

		Command GetRewindCommand();
	}
}
