/*
 * Creates an instance on request, either as a GameObject or as a typed component, and can destroy
 * it again.
 */
using UnityEngine;

namespace solnerex.core.util.instantiation
{
	public interface ITriggeredInstantiator : IGameObject
	{
		GameObject Instantiate();
		T Instantiate<T>() where T : class;
		void Instantiate<T>(out T component) where T : class;
		void DestroyInstance();

		bool Instantiated { get; }
	}
}
