/*
 * Declares one read-only boolean, PauseDequeue, for implementers to expose.
 */
using UnityEngine;

namespace zen.match
{
	public interface IPauseCommandQueue
	{
		bool PauseDequeue { get; }
	}
}
