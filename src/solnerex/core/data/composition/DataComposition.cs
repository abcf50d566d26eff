/*
 * Ordered container of data components that is queried by type. Adding a component attaches it to
 * this container, and components already owned by another container are rejected. Lookups scan in
 * insertion order and also match subclasses, so the first compatible component wins. Clone builds
 * a new container out of per-component clones. AssertComponents checks that at least one component
 * can be assigned to each required type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using UnityEngine;
using UnityEngine.Assertions;
using Debug = UnityEngine.Debug;

namespace solnerex.core.data.composition
{
    public sealed class DataComposition : IDataComposition, IEnumerable<DataComponent>
    {
        private readonly List<DataComponent> components;

        /// <summary>
        /// The array is passed on as a list, so the params overload and the list overload share one
        /// path.
        /// </summary>
        public DataComposition(params DataComponent[] components) : this((IList<DataComponent>)components)
        {
        }

        public DataComposition(IList<DataComponent> components)
        {
            // Capacity is sized to the initial components, so adding them causes no growth.
            this.components = new List<DataComponent>(components.Count);
            Add(components);
        }

        public DataComposition(int capacity)
        {
            this.components = new List<DataComponent>(capacity);
        }

        public T Add<T>(T component) where T : DataComponent
        {
            // Attach runs before the list insert, so if Attach throws, the component is not
            // stored.
            component.Attach(this);
            components.Add(component);
            return component;
        }

        public void Add(params DataComponent[] newComponents)
        {
            Add((IList<DataComponent>) newComponents);
        }

        public void Add(IList<DataComponent> newComponents)
        {
            // A null entry, or one owned by another composition, is rejected before anything is
            // stored or attached.
            foreach(var component in newComponents)
            {
                if(component == null)
                    throw new ArgumentNullException("newComponents", "Contains null component.");
                
                if(component.Composition != null)
                    throw new InvalidOperationException(string.Format("Failed to attach {0}", component.GetType().FullName));
            }
            
            // The list is filled before attaching, so each attaching hook can already see every
            // new sibling.
            components.AddRange(newComponents);

            foreach (var component in newComponents)
                component.Attach(this);
        }

        public void GetOne<T>(out T retval) where T : DataComponent
        {
            if(!TryGetOne(out retval))
                throw new Exception("Could not Get " + typeof(T));
        }

        public T GetOne<T>() where T : DataComponent
        {
            T temp;
            if(!TryGetOne(out temp))
                throw new Exception("Could not Get " + typeof(T));
            return temp;
        }

        public bool TryGetOne<T>(out T component) where T : DataComponent
        {
            var found = false;
            component = null;
            for(int i = 0, count = components.Count; i < count; i++)
            {
                // The as cast matches subclasses too; when two components match, the one added
                // earlier is returned.
                component = components[i] as T;
                if(component != null)
                {
                    found = true;
                    break;
                }
            }

            return found;
        }

        /// <summary>
        /// Returns null when no component matches, instead of throwing.
        /// </summary>
        public T TryGetOne<T>() where T : DataComponent
        {
            T t;
            TryGetOne(out t);

            return t;
        }

        public T[] GetMany<T>() where T : DataComponent
        {
            var result = new List<T>();
            for(int i = 0, count = components.Count; i < count; i++)
            {
                var component = components[i] as T;
                if(component != null)
                    result.Add(component);
            }

            // Unlike TryGetOne, finding no match throws rather than returning an empty array.
            if(result.Count < 1)
                throw new Exception("Could not find any " + typeof(T).FullName);
            
            return result.ToArray();
        }

        public bool Has<T>() where T : DataComponent
        {
            var result = false;
            for(int i = 0, count = components.Count; i < count; i++)
            {
                result = components[i] is T;
                if(result)
                    break;
            }

            return result;
        }

        public bool Has<T1, T2>() where T1 : DataComponent where T2 : DataComponent
        {
            var one = false;
            var two = false;

            for(int i = 0, count = components.Count; i < count; i++)
            {
                // One component can satisfy both checks, so Has<A, A>() is true with a single A;
                // the flags stay set once matched.
                one |= components[i] is T1;
                two |= components[i] is T2;
                if(one && two)
                    break;
            }

            return one && two;
        }

        public bool Has<T1, T2, T3>() where T1 : DataComponent where T2 : DataComponent where T3 : DataComponent
        {
            var one = false;
            var two = false;
            var three = false;

            for(int i = 0, count = components.Count; i < count; i++)
            {
                one |= components[i] is T1;
                two |= components[i] is T2;
                three |= components[i] is T3;
                if(one && two && three)
                    break;
            }

            return one && two && three;
        }

        public DataComposition Clone()
        {
            // Each component clones itself detached, and the new container then attaches the
            // copies.
            var clone = new DataComponent[components.Count];
            for(var i = 0; i < components.Count; i++)
                clone[i] = components[i].Clone();
            return new DataComposition(clone);
        }

        /// <summary>
        /// Returns the composition itself, so a composition can stand wherever an IDataComposition
        /// is accepted, just as a component can.
        /// </summary>
        DataComposition IDataComposition.Composition { get { return this; } }

        /// <summary>
        /// Returning the List struct enumerator lets a foreach over the composition avoid boxing.
        /// </summary>
        public List<DataComponent>.Enumerator GetEnumerator()
        {
            return components.GetEnumerator();
        }

        IEnumerator<DataComponent> IEnumerable<DataComponent>.GetEnumerator()
        {
            return components.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return components.GetEnumerator();
        }
    
        [Conditional("UNITY_EDITOR")]
        public static void AssertComponents(IDataComposition data, IList<Type> components)
        {
            // Besides the Conditional attribute, this runtime check returns early unless the code
            // is running in the editor or in a debug build.
            if(!Application.isEditor && !Debug.isDebugBuild) 
                return;
            
            if(data == null || components == null)
                throw new ArgumentNullException();

            var remaining = new List<Type>(components);
            foreach(var component in data.Composition.components)
            {
                // Walking backwards lets RemoveAt drop matched types without skipping any, and one
                // component can satisfy several requested types.
                for (var i = remaining.Count - 1; i >= 0; i--)
                {
                    var type = remaining[i];
                    // Subclasses count as matches; for example, requesting DataComponent is
                    // satisfied by any component.
                    if (type.IsAssignableFrom(component.GetType()))
                        remaining.RemoveAt(i);
                }
                
                // Stops scanning once every requested type has been matched.
                if (remaining.Count == 0)
                    break;
            }
            
            if (remaining.Count > 0)
            {
                // The message lists every type that is still unmatched, joined by commas.
                var message = "Data is missing required components: " + string.Join(",", remaining.Select(type => type.ToString()).ToArray());
                throw new Exception(message);
            }
        }
    }
}
