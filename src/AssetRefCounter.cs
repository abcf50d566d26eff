using System.Collections.Generic;
using Object = UnityEngine.Object;

/// <summary>
/// Counts the holders of each loaded asset, so an asset can be unloaded once nobody holds it.
/// </summary>
public static class AssetRefCounter
{
	static readonly Dictionary<Object, int> counts = new Dictionary<Object, int>();

	public static void AddReference(Object asset)
	{
		int count;
		counts.TryGetValue(asset, out count);
		counts[asset] = count + 1;
	}

	/// <summary>
	/// Drops one reference; the asset is forgotten when its last reference goes.
	/// </summary>
	public static void RemoveReference(Object asset)
	{
		int count;
		if (!counts.TryGetValue(asset, out count))
			return;
		if (count <= 1)
			counts.Remove(asset);
		else
			counts[asset] = count - 1;
	}
}
