namespace zen.src.prefabs
{
	using UnityEngine;
	using solnerex.core.prefabs;

	/// <summary>
	/// A prefab that match pieces fly in, holding the metadata its lookup matches contexts against.
	/// </summary>
	public class ZenKabbage : MonoBehaviour, IPrefabMetadata<ZenMetaKabbage>
	{
		[SerializeField] private ZenMetaKabbage metadata;

		public ZenMetaKabbage GetMetadata()
		{
			return metadata;
		}

		GameObject IGameObject.gameObject { get { return gameObject; } }

		Transform IGameObject.transform { get { return transform; } }
	}
}
