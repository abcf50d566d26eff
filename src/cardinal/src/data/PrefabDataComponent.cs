/*
 * Holds a prefab and at most one live instance of it as versioned data. Instantiate destroys any
 * previous instance, creates a new one under the given parent and has the subclass configure it.
 * Creating, destroying or assigning the prefab each call markDirty, which raises the version.
 */
using solnerex.core.data.composition;
using UnityEngine;

namespace cardinal.src.data
{
    public abstract class PrefabDataComponent<T> : VersionedDataComponent
        where T : MonoBehaviour
    {
        private T prefab;
        private T instance;

        public PrefabDataComponent(T prefab)
        {
            Prefab = prefab;
        }

        public T Prefab
        {
            get
            {
                return prefab;
            }
            set
            {
                // Set-once: only a null prefab accepts a value; later writes log an error and keep
                // the first prefab.
                if (prefab == null)
                {
                    prefab = value;
                    markDirty();
                }
                else
                {
                    Debug.LogError("Attempted to overwrite PrefabDataComponent Prefab");
                }
            }
        }

        public T Instance
        {
            get
            {
                return instance;
            }
        }

        public T Instantiate(Transform parent)
        {
            DestroyInstance();
            instance = GameObjectUtil.Instantiate(prefab);
            // Passing false keeps the prefab's local transform values under the new parent instead
            // of preserving its world position.
            instance.transform.SetParent(parent, false);
            configureInstance();
            markDirty();

            return instance;
        }

        public void DestroyInstance()
        {
            if (instance != null)
            {
                Object.Destroy(instance.gameObject);
                instance = null;
                markDirty();
            }
        }

        protected abstract void configureInstance();
    }
}
