using System;

/// <summary>
/// Shows a method as a button in the editor's inspector.
/// </summary>
[AttributeUsage(AttributeTargets.Method)]
public class ExposeMethodAttribute : Attribute
{
	[Flags]
	public enum Flag
	{
		None = 0,
		DisabledInEditMode = 1
	}

	public Flag Flags { get; set; }
}
