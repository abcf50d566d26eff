/*
 * Runs an avatar death effect as a command: it spawns the prefab under the given transform, gives
 * the spawned object a newly created avatar object if it has a visual-state module, and finishes
 * only when the prefab's AnimationSignal reports "Complete".
 */
using System;
using System.Collections;
using cardinal.src.match.staminaAvatar;
using cardinal.src.prefabs;
using solnerex.core;
using solnerex.core.animation;
using solnerex.core.commands;
using UnityEngine;
using Object = UnityEngine.Object;

namespace cardinal.src.PROTO.match
{
	class PlayAvatarDeathVFX : Command
	{
		NamedPrefab prefab;
		Transform transform;
		TriggeredInstantiator avatarObjectCreator;

        public PlayAvatarDeathVFX(NamedPrefab prefab, Transform transform, TriggeredInstantiator avatarObjectCreator)
        {
			this.prefab = prefab;
			this.transform = transform;
			this.avatarObjectCreator = avatarObjectCreator;
		}

		protected override IEnumerator execute ()
		{
			NamedPrefab instance = GameObjectUtil.Instantiate<NamedPrefab>(prefab, transform);

			AvatarVisualStateModule visualStateModule = instance.GetComponent<AvatarVisualStateModule>();

			if (visualStateModule != null)
			{
				// A new avatar object is created only when the module exists; without one the
				// creator is never triggered.
				visualStateModule.Set(avatarObjectCreator.Instantiate());
			}

			yield return instance.GetComponent<AnimationSignal>().GetWaitForSignal("Complete");
		}
    }
}
