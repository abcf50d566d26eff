using System;
using System.Collections.Generic;

namespace solnerex.core
{
    /// <summary>
    /// Finds the one live object of a type (or implementing an interface) among the active
    /// objects, and remembers it until it is destroyed or the cache is cleared.
    /// </summary>
    public static class Finder
    {
        private static readonly Dictionary<Type, object> cache = new Dictionary<Type, object>();

        public static T Find<T>() where T : class
        {
            T found;
            TryFind(out found);
            return found;
        }

        /// <summary>
        /// The same lookup as Find: the object, or null.
        /// </summary>
        public static T TryFind<T>() where T : class
        {
            return Find<T>();
        }

        public static bool TryFind<T>(out T found) where T : class
        {
            object cached;
            if (cache.TryGetValue(typeof(T), out cached) && isAlive(cached))
            {
                found = (T)cached;
                return true;
            }

            found = UnityEngine.Object.FindObjectOfType(typeof(T)) as T;
            if (found == null)
            {
                cache.Remove(typeof(T));
                return false;
            }
            cache[typeof(T)] = found;
            return true;
        }

        public static T FindOrThrow<T>() where T : class
        {
            T found;
            if (!TryFind(out found))
                throw new InvalidOperationException(string.Format("Finder: no {0} found.", typeof(T).Name));
            return found;
        }

        public static void FindOrThrow<T>(out T found) where T : class
        {
            found = FindOrThrow<T>();
        }

        public static void ClearCache()
        {
            cache.Clear();
        }

        private static bool isAlive(object cached)
        {
            return (UnityEngine.Object)cached;
        }
    }
}
