using System.Collections.Generic;

/// <summary>
/// Compares ints without boxing them.
/// </summary>
public sealed class IntComparer : IEqualityComparer<int>
{
	public static readonly IntComparer Comparer = new IntComparer();

	public bool Equals(int x, int y)
	{
		return x == y;
	}

	public int GetHashCode(int obj)
	{
		return obj;
	}
}
