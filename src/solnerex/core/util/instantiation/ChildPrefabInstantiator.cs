/*
 * Clones a configured child prefab under this object's transform and returns the clone as a
 * GameObject, a component, or an interface implemented by one of its components, depending on the
 * type requested.
 */
using solnerex.core.util;
using UnityEngine;

namespace solnerex.core.util.instantiation
{
	public class ChildPrefabInstantiator : MonoBehaviour, ITriggeredInstantiator, IGameObject
	{
		[SerializeField]
		private Transform childPrefab;

		public Transform ChildPrefab { get { return this.childPrefab; } }

		public bool Instantiated
		{
			get { throw new System.NotSupportedException(); }
		}

		public void DestroyInstance()
		{
			throw new System.NotSupportedException();
		}

		public GameObject Instantiate()
		{
			return this.Instantiate<GameObject>();
		}

		public T Instantiate<T>() where T : class
		{
			var clone = Instantiate( this.childPrefab );
			// Passing false keeps the prefab's local position, rotation and scale relative to the
			// new parent.
			clone.SetParent( this.transform, false );

			// GameObject is checked first because it is not a Component; Component types then use
			// GetComponent, and any other type goes through the interface lookup.
			if( typeof( T ) == typeof( GameObject ) )
			{
				return clone.gameObject as T;
			}

			if (typeof(Component).IsAssignableFrom(typeof(T)))
			{
				return clone.GetComponent( typeof( T ) ) as T;
			}

			return clone.GetMonoInterface<T>();
		}

		public void Instantiate<T>( out T component ) where T : class
		{
			component = this.Instantiate<T>();
		}

		GameObject IGameObject.gameObject
		{
			get
			{
				return this.gameObject;
			}
		}

		Transform IGameObject.transform
		{
			get
			{
				return this.transform;
			}
		}
	}
}
