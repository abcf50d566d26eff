using System;

/// <summary>
/// Shows a property in the editor's inspector.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public class ExposePropertyAttribute : Attribute
{
}
