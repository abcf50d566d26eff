/*
 * View that plays a given stinger model and returns the Unity coroutine it starts.
 */
using cardinal.src.rewards.data;
using UnityEngine;

namespace cardinal.src.rewards.rendering.stingers
{
	public interface IStingerView<T> where T : RewardStinger
	{
		Coroutine Play(T model);
	}
}
