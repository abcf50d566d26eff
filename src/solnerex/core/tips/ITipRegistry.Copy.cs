/*
 * Maps string keys to factory functions that produce ITipResolver instances.
 */
using solnerex.core.tips.resolvers;
using System;
using System.Collections.Generic;

namespace solnerex.core.tips
{
	public interface ITipRegistry
	{
		IDictionary<string, Func<ITipResolver>> Generators { get; }
	}
}
