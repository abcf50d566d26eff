using System;

/// <summary>
/// Marks a static method that native code calls back, naming the delegate type it is called as.
/// </summary>
[AttributeUsage(AttributeTargets.Method)]
public sealed class MonoPInvokeCallbackAttribute : Attribute
{
	public MonoPInvokeCallbackAttribute(Type type)
	{
	}
}
