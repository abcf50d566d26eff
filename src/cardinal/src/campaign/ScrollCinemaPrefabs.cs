using UnityEngine;

namespace cardinal.src.campaign
{
	/// <summary>
	/// A place to store VO prefabs.
	/// </summary>
	class ScrollCinemaPrefabs : MonoBehaviour
	{
		/// <summary>
		/// Must carry a Dialog component, because NewAllyCommand reads it from this prefab.
		/// </summary>
		[SerializeField] private GameObject newAllyPrefab;

		public GameObject NewAllyPrefab
		{
			get { return newAllyPrefab; }
		}
	}
}
