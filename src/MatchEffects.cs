using cardinal.src.prefabs.tagModules;
using solnerex.core.prefabs;
using UnityEngine;

/// <summary>
/// The match's effect prefabs, looked up by name: effect configs from the match effects resource
/// folder, shouts through the shouts lookup whose entries fit the tag context.
/// </summary>
public static class MatchEffects
{
	private const string EffectsPath = "matchEffects/";

	public static MatchEffectConfig GetConfig(string name)
	{
		return Resources.Load<MatchEffectConfig>(EffectsPath + name);
	}

	public static Animator GetShout(TagContext context, string name)
	{
		PrefabLookupEntry<TagsMetadata> entry;
		if (!Resources.Load<TagsLookup>(EffectsPath + "shouts").TryGetFirst(TagContext.WithName(context, name), out entry))
		{
			Debug.LogError("No shout found for " + name);
			return null;
		}
		return Resources.Load<Animator>(entry.ResourcePath);
	}
}
