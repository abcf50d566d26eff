// Stand-in for the game engine's GameObject: a named node holding a Transform and components.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keptOnLoad;
        private bool active = true;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            PlayerLoop.Register(this);
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (var type in components)
                AddComponent(type);
        }

        public Transform transform { get { return (Transform)components[0]; } }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || !active)
                    return false;
                var parent = transform.parent;
                return parent == null || parent.gameObject.activeInHierarchy;
            }
        }

        /// <summary>
        /// A new object's tag is null in this stub, while Unity starts it as Untagged. Unity's
        /// FindGameObjectsWithTag also throws for a tag that is not defined, where this one gives
        /// an empty array.
        /// </summary>
        public string tag { get; set; }

        /// <summary>The active scene for an object in the loop; a prefab asset is in no scene.</summary>
        public SceneManagement.Scene scene
        {
            get { return PlayerLoop.GameObjects.Contains(this) ? SceneManagement.SceneManager.GetActiveScene() : default(SceneManagement.Scene); }
        }

        public int layer { get; set; }

        public void SetActive(bool value)
        {
            if (active == value)
                return;
            bool wasActive = activeInHierarchy;
            active = value;
            if (wasActive != activeInHierarchy)
                PlayerLoop.ActiveChanged(this, activeInHierarchy);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            if (component is Transform replacement)
            {
                // A RectTransform takes the place of the plain Transform.
                if (type.IsInstanceOfType(transform))
                    return transform;
                replacement.TakePlaceOf(transform);
                components[0] = replacement;
                return replacement;
            }
            component.name = name;
            components.Add(component);
            PlayerLoop.ComponentAdded(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
        }

        public T[] GetComponents<T>()
        {
            return components.Where(c => !c.destroyed).OfType<T>().ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var found = new List<T>();
            collect(this, includeInactive, found);
            return found.ToArray();
        }

        private static void collect<T>(GameObject go, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !go.activeInHierarchy)
                return;
            found.AddRange(go.GetComponents<T>());
            foreach (var child in go.transform.children.ToList())
                collect(child.gameObject, includeInactive, found);
        }

        public T GetComponentInParent<T>()
        {
            // Inactive objects on the way up count here, in this method and in
            // GetComponentsInParent; Unity's versions skip components on inactive objects by
            // default.
            for (var t = transform; t != null; t = t.parent)
            {
                var found = t.gameObject.GetComponent<T>();
                if (found != null)
                    return found;
            }
            return default(T);
        }

        public T[] GetComponentsInParent<T>()
        {
            var found = new List<T>();
            for (var t = transform; t != null; t = t.parent)
                found.AddRange(t.gameObject.GetComponents<T>());
            return found.ToArray();
        }

        public static GameObject Find(string name)
        {
            // Only the object's own name is matched here; Unity's Find also takes a path with
            // slashes through the hierarchy.
            return PlayerLoop.GameObjects.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
        }

        /// <summary>A prefab asset holding one component: outside the scene, so the loop neither finds nor runs it.</summary>
        internal static GameObject Asset(string name, Type component)
        {
            var go = new GameObject(name);
            go.active = false;
            go.AddComponent(component);
            PlayerLoop.Unregister(go);
            go.active = true;
            return go;
        }

        internal static GameObject CloneTree(GameObject original, Transform parent)
        {
            var copy = new GameObject(parent == null ? original.name + "(Clone)" : original.name);
            copy.active = false;
            if (original.transform is RectTransform)
                copy.AddComponent<RectTransform>();
            copy.tag = original.tag;
            copy.layer = original.layer;
            copy.transform.CopyFrom(original.transform);
            if (parent != null)
                copy.transform.SetParent(parent, false);
            foreach (var component in original.components.Skip(1))
            {
                // Every field is copied here, private and unserialized ones too; Unity's
                // Instantiate carries over only serialized fields and leaves the others at their
                // defaults.
                var clone = (Component)component.ShallowCopy();
                clone.gameObject = copy;
                clone.ResetLifecycle();
                giveOwnEvents(clone);
                copy.components.Add(clone);
            }
            foreach (var child in original.transform.children.ToList())
                CloneTree(child.gameObject, copy.transform);
            copy.active = original.active;
            if (parent == null)
                RemapReferences(original, copy);
            if (parent == null && copy.activeInHierarchy)
                PlayerLoop.ActiveChanged(copy, true);
            return copy;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return PlayerLoop.GameObjects.Where(go => go.tag == tag && go.activeInHierarchy).ToArray();
        }
    

        /// <summary>
        /// As the engine's serializer does, references a copied component holds to objects of the
        /// original tree are pointed at their copies.
        /// </summary>
        private static void RemapReferences(GameObject original, GameObject copy)
        {
            var map = new Dictionary<Object, Object>();
            pair(original, copy, map);
            // Only fields that hold an Object themselves are remapped. A reference inside an
            // array, a list or a nested serializable class still points into the original tree,
            // where Unity's copy would remap it.
            foreach (var clone in map.Values.OfType<Component>())
                for (var type = clone.GetType(); type != typeof(Component); type = type.BaseType)
                    foreach (var field in type.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
                        if (field.GetValue(clone) is Object value && map.TryGetValue(value, out var mapped))
                            field.SetValue(clone, mapped);
        }

        /// <summary>
        /// As the engine does, a copied component gets events of its own, without the listeners
        /// added to the original's at run time.
        /// </summary>
        private static void giveOwnEvents(Component clone)
        {
            for (var type = clone.GetType(); type != typeof(Component); type = type.BaseType)
                foreach (var field in type.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
                    if (field.GetValue(clone) is Events.UnityEventBase value)
                        field.SetValue(clone, Activator.CreateInstance(value.GetType(), true));
        }

        private static void pair(GameObject original, GameObject copy, Dictionary<Object, Object> map)
        {
            map[original] = copy;
            for (int i = 0; i < Math.Min(original.components.Count, copy.components.Count); i++)
                map[original.components[i]] = copy.components[i];
            for (int i = 0; i < original.transform.children.Count; i++)
                pair(original.transform.children[i].gameObject, copy.transform.children[i].gameObject, map);
        }
    }
}
