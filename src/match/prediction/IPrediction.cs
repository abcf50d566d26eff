/*
 * Exposes whether a prediction has completed and a command that rewinds it.
 */
using solnerex.core.commands;

namespace match.prediction
{
	public interface IPrediction
	{
		bool Completed { get; }

		Command GetRewindCommand();
	}
}
