using UnityEngine;

/// <summary>
/// Marker attribute with no members.
/// </summary>
public class QualitySettingPropertyAttribute : PropertyAttribute
{
}
