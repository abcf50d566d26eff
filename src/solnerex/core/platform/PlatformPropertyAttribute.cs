using UnityEngine;

namespace solnerex.core.platform
{
	/// <summary>
	/// Marks an Inspector field that holds a platform (a platform mask), drawn as a platform choice.
	/// </summary>
	public class PlatformPropertyAttribute : PropertyAttribute
	{
	}
}
