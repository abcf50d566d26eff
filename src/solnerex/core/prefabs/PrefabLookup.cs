/*
 * Asset types that map prefab metadata to paths under Resources. The non-generic base holds a
 * folder setting and reports its entry count and both type arguments, so tools can handle any
 * lookup without knowing MetaType and MonoType. The generic layer adds filling entries from
 * prefab-and-path pairs and querying them with a matcher. Entries are serializable classes that
 * pair a path with a metadata struct.
 */
namespace solnerex.core.prefabs
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;

    public abstract class PrefabLookup : ScriptableObject
    {
        [SerializeField]
        string folder = string.Empty;

        public string Folder
        {
            get { return folder; }
        }

		public abstract int EntryCount { get; }

        /// <summary>
        /// Together with GetMetaType, this gives the concrete type arguments to code that holds
        /// only the non-generic base.
        /// </summary>
        public abstract Type GetMonoType();
        public abstract Type GetMetaType();
    }

	public abstract class PrefabLookup<MetaType, MonoType> : PrefabLookup
        where MetaType : struct
		where MonoType : class, IPrefabMetadata<MetaType>
	{
        /// <summary>
        /// In each pair the key supplies the prefab's metadata and the value its resource path.
        /// </summary>
        public abstract void SetEntries(IEnumerable<KeyValuePair<MonoType, string>> newEntries);
        /// <summary>
        /// Which match counts as "first" follows the order in which the implementer stores its
        /// entries.
        /// </summary>
        public abstract bool TryGetFirst(IMetadataMatcher<MetaType> matcher, out PrefabLookupEntry<MetaType> entry);
        public abstract void GetAll(IMetadataMatcher<MetaType> matcher, IList<PrefabLookupEntry<MetaType>> matches);

        public override Type GetMonoType()
        {
            return typeof(MonoType);
        }

        public override Type GetMetaType()
        {
            return typeof(MetaType);
        }
	}

    [Serializable]
    public abstract class PrefabLookupEntry
    {
        public string ResourcePath;

        protected PrefabLookupEntry(string resourcePath)
        {
            this.ResourcePath = resourcePath;
        }
    }

    /// <summary>
    /// This is intended to be appropriate for use in serialization. Users should
    /// use the ScriptableObject-derived objects for interface.
    /// </summary>
    [Serializable]
    public class PrefabLookupEntry<MetaType> : PrefabLookupEntry where MetaType : struct
    {
        /// <summary>
        /// A public field, so that Unity serialization can store it alongside ResourcePath.
        /// </summary>
        public MetaType Metadata;

        public PrefabLookupEntry(MetaType Metadata, string resourcePath)
			: base(resourcePath)
        {
            this.Metadata = Metadata;
        }
    }
}
