/*
 * Versioned model exposing a guild name, a rank, and progress given both as points and as a
 * percentage.
 */
using solnerex.core.data;

public interface IGuildStatus : IVersionedModel
{
	string Guild { get; }

	int Rank { get; }

	float ProgressPercent { get; }

	int CurrentProgressPoints { get; }

	int MaxProgressPoints { get; }
}
