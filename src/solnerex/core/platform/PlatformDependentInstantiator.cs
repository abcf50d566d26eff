using System;
using System.Collections.Generic;
using UnityEngine;

namespace solnerex.core.platform
{
	/// <summary>
	/// Creates, under itself, the prefab given for the current platform (or the default prefab
	/// when the platform has none). It creates it in Start unless left for the owner to call
	/// Instantiate, so owners that look for the instance poll Instantiated.
	/// </summary>
	public class PlatformDependentInstantiator : MonoBehaviour
	{
		[Serializable]
		public struct PlatformPrefab
		{
			[PlatformProperty]
			public uint Platform;
			public GameObject Prefab;
		}

		[SerializeField]
		GameObject defaultPrefab = null;

		[SerializeField]
		List<PlatformPrefab> platformPrefabs = new List<PlatformPrefab>();

		[SerializeField]
		bool instantiateOnStart = true;

		public bool Instantiated { get; private set; }

		void Start()
		{
			if (instantiateOnStart && !Instantiated)
			{
				Instantiate();
			}
		}

		public GameObject Instantiate()
		{
			var prefab = defaultPrefab;
			foreach (var platformPrefab in platformPrefabs)
			{
				if (platformPrefab.Platform == PlatformUtil.CurrentPlatform)
				{
					prefab = platformPrefab.Prefab;
					break;
				}
			}

			var instance = GameObjectUtil.Instantiate(prefab, transform);
			Instantiated = true;
			return instance;
		}
	}
}
