// Stand-in for the game engine's UnityEngine.Object: the base of everything the engine owns.
// A destroyed object compares equal to null, as in the engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Base of engine objects: a destroyed one tests as null, finds search the active objects
    /// PlayerLoop holds, and copying clones a GameObject's whole tree but any other object field by
    /// field.
    /// </summary>
    public class Object
    {
        internal bool destroyed;

        public string name { get; set; }

        public static implicit operator bool(Object obj)
        {
            return !ReferenceEquals(obj, null) && !obj.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && destroyed;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return string.Format("{0} ({1})", name, GetType().FullName);
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (obj)
                PlayerLoop.ScheduleDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (obj)
                PlayerLoop.DestroyNow(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null)
                go.transform.root.gameObject.keptOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object FindObjectOfType(Type type)
        {
            return FindObjectsOfType(type).FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
        }

        /// <summary>
        /// Active objects only, as the engine does. An interface type finds the components that
        /// implement it.
        /// </summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (var go in PlayerLoop.GameObjects)
            {
                if (!go.activeInHierarchy)
                    continue;
                if (type.IsInstanceOfType(go))
                    found.Add(go);
                foreach (var component in go.components)
                {
                    if (type.IsInstanceOfType(component) && !component.destroyed)
                        found.Add(component);
                }
            }
            return found.ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var copy = Instantiate(original);
            var go = copy as GameObject ?? (copy as Component)?.gameObject;
            go.transform.SetParent(parent, false);
            return copy;
        }

        /// <summary>
        /// Copies a GameObject with its children and components (fields copied shallowly, as the
        /// engine's serializer would copy references to objects outside the copied tree).
        /// </summary>
        public static Object Instantiate(Object original)
        {
            if (original is GameObject go)
                return GameObject.CloneTree(go, null);
            if (original is Component component)
            {
                var clone = GameObject.CloneTree(component.gameObject, null);
                int index = component.gameObject.components.IndexOf(component);
                return clone.components[index];
            }
            // A null original fails here with a NullReferenceException, unlike Unity, which throws
            // an ArgumentException.
            var copy = (Object)original.MemberwiseClone();
            copy.name = original.name + "(Clone)";
            return copy;
        }

        private static int lastInstanceID;
        private int instanceID;

        /// <summary>A number that tells this object apart from every other live one.</summary>
        public int GetInstanceID()
        {
            // The number is given on the first call, counting up from 1, and a MemberwiseClone
            // copy keeps a number already given to its original, unlike Unity, where every object
            // has its own.
            if (instanceID == 0)
                instanceID = System.Threading.Interlocked.Increment(ref lastInstanceID);
            return instanceID;
        }

        /// <summary>Copies the object and places the copy's root at the given position and rotation.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var copy = Instantiate(original);
            var go = copy as GameObject ?? (copy as Component)?.gameObject;
            go.transform.position = position;
            go.transform.rotation = rotation;
            return copy;
        }
    }
}
