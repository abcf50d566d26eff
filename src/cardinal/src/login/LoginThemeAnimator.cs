/*
 * Sets an Animator integer parameter from the session's login theme, mapping theme names to values
 * through an inspector-edited StringToInt table. When no session options exist, Start applies the
 * default and disables the component. Otherwise Update reapplies the mapping each time the
 * options' version changes, falling back to defaultValue for unmapped themes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using solnerex.core;

namespace cardinal.src.login
{
    [RequireComponent(typeof(Animator))]
    public class LoginThemeAnimator : MonoBehaviour
    {
        [SerializeField]
        private string param     = "layout";
        [SerializeField]
        private int    defaultValue;
        [SerializeField]
        private StringToInt layouts = new StringToInt();

        private Animator _animator;
        private ISessionOptions _options;
        private ulong cached;

        private void Awake()
        {
            GameObjectUtil.GetComponentOrThrow<Animator>(this, out _animator);
        }

        private void Start()
        {
            if(!Finder.TryFind<ISessionOptions>(out _options))
            {
                _animator.SetInteger(param, defaultValue);
                enabled = false;
            }
        }

        private void Update()
        {
            if(_options == null)
            {
                enabled = false;
                return;
            }
            
            if(cached == _options.Version)
                return;

            // The version is recorded before the lookup, so an unmapped theme is not checked again
            // until the options change.
            cached = _options.Version;
            int value;
            if(!layouts.TryGetValue(_options.LoginTheme, out value))
                value = defaultValue;

            _animator.SetInteger(param, value);
        }
    }

    /// <summary>
    /// An inspector-friendly string-to-int map stored as a list. It is kept sorted by key in
    /// ordinal order, then by value, both before serialization and after deserialization.
    /// </summary>
    [System.Serializable]
    public class StringToInt : ISerializationCallbackReceiver
    {
        [System.Serializable]
        public class Entry : IComparable<Entry>
        {
            public string Key;
            public int Value;
            /// <summary>
            /// Keys are compared in ordinal order, with the value as tie-break. For example,
            /// ("b",1), ("a",5), ("a",2) sorts to ("a",2), ("a",5), ("b",1).
            /// </summary>
            public int CompareTo(Entry other)
            {
                int val = string.Compare(Key, other.Key, System.StringComparison.Ordinal);
                if(val == 0)
                    val = Value.CompareTo(other.Value);
                return val;
            }
        }

        public List<Entry> entries;

        [SerializeField, HideInInspector]
        private string newKey = string.Empty;

        [SerializeField, HideInInspector]
        private int newValue;
        
        /// <summary>
        /// A linear scan that returns the first matching entry, so with duplicate keys the smallest
        /// value wins once the list is sorted. A missing key yields false and 0.
        /// </summary>
        public bool TryGetValue(string key, out int value)
        {
            value = 0;
            bool found = false;
            foreach(var e in entries)
            {
                if(e.Key == key)
                {
                    value = e.Value;
                    found = true;
                    break;
                }
            }

            return found;
        }

        void ISerializationCallbackReceiver.OnBeforeSerialize()
        {
            entries.Sort();
        }

        void ISerializationCallbackReceiver.OnAfterDeserialize()
        {
            entries.Sort();
        }
    }
}
