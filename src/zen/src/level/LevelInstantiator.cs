/*
 * Serializable pairing of a level, from 1 to 11, with its prefab.
 */
namespace zen.src.level {
	using System;
	using UnityEngine;

	[Serializable]
	public class LevelInstantiator {
		[SerializeField]
		public GameObject Target;
		[SerializeField]
		[Range(1, 11)]
		public int Level = 1;
	}
}
