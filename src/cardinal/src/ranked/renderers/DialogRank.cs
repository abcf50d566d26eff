/*
 * The base for rank dialogs: subclasses supply the animation coroutines and a metadata value
 * exposed through GetMetadata, and the IGameObject members forward to Unity's gameObject and
 * transform.
 */
namespace cardinal.src.ranked.renderers
{
	using solnerex.core.prefabs;
	using UnityEngine;

	public abstract class DialogRank : MonoBehaviour, IPrefabMetadata<uint>, IGameObject
	{
		public abstract Coroutine AnimateTo(IRank rank);
		public abstract Coroutine FadeOut();
		public abstract Coroutine FadeIn(IRank stars);

		protected abstract uint getMetadata();

		public uint GetMetadata()
		{
			return getMetadata();
		}

		GameObject IGameObject.gameObject { get { return gameObject; } }

		Transform IGameObject.transform { get { return transform; } }
	}
}
