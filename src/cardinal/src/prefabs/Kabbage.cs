using UnityEngine;
using solnerex.core.prefabs;

namespace cardinal.src.prefabs
{
	/// <summary>
	/// The object cards fly in: it holds its animation description and the place the cards sit.
	/// </summary>
	public class Kabbage : MonoBehaviour, IPrefabMetadata<MetaKabbage>
	{
		[SerializeField] private MetaKabbage metadata;

		[SerializeField] private Transform cardLocation = null;

		public Transform CardLocation
		{
			get
			{
				return cardLocation;
			}
		}

		public MetaKabbage GetMetadata()
		{
			return metadata;
		}

		GameObject IGameObject.gameObject { get { return gameObject; } }

		Transform IGameObject.transform { get { return transform; } }
	}
}
