/*
 * Base for components that live inside one DataComposition and reach their sibling components
 * through it. Attach rejects null and any second attach, then calls the attaching hook. The lookup
 * and Add helpers forward to the owning composition, so they rely on the component being attached.
 * Clone makes a shallow memberwise copy that is detached from any composition, so the copy can be
 * added elsewhere.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace solnerex.core.data.composition
{
    public abstract class DataComponent : IDataComposition
    {
        public DataComposition Composition { get; private set; }

        protected bool Attached { get { return Composition != null; } }

        protected DataComponent()
        {
            this.Composition = null;
        }

        public void Attach(DataComposition composition)
        {
            if(composition == null)
                throw new ArgumentNullException("composition");

            if(Composition != null)
                throw new InvalidOperationException(string.Format("Failed to attach {0}", GetType().FullName));

            this.Composition = composition;
            // The hook runs after Composition is set, so an override can already query components
            // that are in the composition.
            attaching(composition);
        }

        /// <summary>
        /// Because of the Conditional attribute, calls to this method are removed from builds that
        /// lack the UNITY_EDITOR symbol.
        /// </summary>
        [Conditional("UNITY_EDITOR")]
        private void assertAttached()
        {
            if(Composition == null)
                throw new InvalidOperationException("Component not attached.");
        }
        
        [Conditional("UNITY_EDITOR")]
        private void warnIfSelf<T>()
        {
            if(typeof(T).IsInstanceOfType(this))
                UnityEngine.Debug.LogWarningFormat("Redundant GetOne call, consider using caller instead! Caller type: {0}, Requested type: {1}", GetType().Name, typeof(T).Name);
        }

        /// <summary>
        /// Override this to react to attachment; the base version does nothing.
        /// </summary>
        protected virtual void attaching(DataComposition composition)
        {
        }

        public T GetOne<T>() where T : DataComponent
        {
            return this.Composition.GetOne<T>();   
        }

        public void GetOne<T>(out T retval) where T : DataComponent
        {
            this.Composition.GetOne<T>(out retval);
        }

        public bool TryGetOne<T>(out T component) where T : DataComponent
        {
            return this.Composition.TryGetOne<T>(out component);
        }

        public T TryGetOne<T>() where T : DataComponent
        {
            return this.Composition.TryGetOne<T>();
        }

        public T[] GetMany<T>() where T : DataComponent
        {
            return this.Composition.GetMany<T>();
        }

        public T Add<T>(T component) where T : DataComponent
        {
            return Composition.Add(component);
        }

        public void Add(params DataComponent[] components)
        {
            this.Composition.Add(components);   
        }
        
        public bool Has<T>() where T : DataComponent
        {
            return this.Composition.Has<T>();
        }

        public virtual DataComponent Clone()
        {
            var result = (DataComponent) this.MemberwiseClone();
            // MemberwiseClone also copies the Composition reference, so it is reset here to let
            // the copy attach again.
            result.Composition = null;
            return result;
        }

        public override string ToString()
        {
            return GetType().Name;
        }
    }
}
