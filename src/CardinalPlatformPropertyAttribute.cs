using solnerex.core.platform;
using UnityEngine;

/// <summary>
/// Use this on any Inspector properties that are platform-dependent.
/// </summary>
public class CardinalPlatformPropertyAttribute : PlatformPropertyAttribute
{
}
