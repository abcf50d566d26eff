/*
 * Holds a single flag that tells callers whether the debug log should open.
 */
using System;

namespace solnerex.core.util
{
	public interface IDebugLogOpenControl
	{
		Boolean ShouldOpen
		{
			get;
		}
	}
}
