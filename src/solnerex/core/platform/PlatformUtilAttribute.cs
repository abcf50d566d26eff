using System;

namespace solnerex.core.platform
{
	/// <summary>
	/// Marks the game's IPlatformUtil, the one PlatformUtil answers through.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class PlatformUtilAttribute : Attribute
	{
	}
}
