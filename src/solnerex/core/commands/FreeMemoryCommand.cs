/*
 * Frees memory in steps: unloads audio clips, waits for unused assets to unload, clears the Finder
 * cache, forces a garbage collection, and cleans up the EventDispatcher if one is found.
 */
using System;
using System.Collections;
using UnityEngine;

namespace solnerex.core.commands
{
	public class FreeMemoryCommand : Command
	{
		protected override IEnumerator execute()
		{
			SingletonMonoBehaviour<AudioController>.Instance.UnloadAllAudioClips();
			yield return Resources.UnloadUnusedAssets();
			Finder.ClearCache();
			GC.Collect();
			EventDispatcher dispatch;
			if (Finder.TryFind<EventDispatcher>(out dispatch))
			{
				dispatch.Cleanup();
			}
		}
	}
}
