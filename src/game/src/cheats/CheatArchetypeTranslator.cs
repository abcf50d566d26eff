/*
 * Presents a dictionary of ArchetypeComponent values as a dictionary of DataComponent values. Each
 * supported operation is forwarded to the wrapped dictionary, so changes through either view
 * affect the same storage. Writes cast values down to ArchetypeComponent, while reads and
 * enumeration widen them back to DataComponent.
 */
using solnerex.core.archetypes;
using solnerex.core.data.composition;
using System;
using System.Collections;
using System.Collections.Generic;

namespace game.src.cheats
{
	public class CheatArchetypeTranslator : IDictionary<ArchetypeID, DataComponent>
	{
		private readonly IDictionary<ArchetypeID, ArchetypeComponent> source;

		public CheatArchetypeTranslator(IDictionary<ArchetypeID, ArchetypeComponent> source) { this.source = source; }

		/// <summary>
		/// The explicit cast throws InvalidCastException for a value that is not an
		/// ArchetypeComponent, before the source is touched.
		/// </summary>
		void IDictionary<ArchetypeID, DataComponent>.Add(ArchetypeID key, DataComponent value) { source.Add(key, (ArchetypeComponent)value); }
		bool IDictionary<ArchetypeID, DataComponent>.ContainsKey(ArchetypeID key) { return source.ContainsKey(key); }
		ICollection<ArchetypeID> IDictionary<ArchetypeID, DataComponent>.Keys { get { return source.Keys; } }
		bool IDictionary<ArchetypeID, DataComponent>.Remove(ArchetypeID key) { return source.Remove(key); }
		/// <summary>
		/// The out value is assigned even on failure, taking whatever the source leaves in its out
		/// parameter (null for a standard Dictionary).
		/// </summary>
		bool IDictionary<ArchetypeID, DataComponent>.TryGetValue(ArchetypeID key, out DataComponent value) { ArchetypeComponent result; var success = source.TryGetValue(key, out result); value = result; return success; }
		ICollection<DataComponent> IDictionary<ArchetypeID, DataComponent>.Values { get { throw new NotImplementedException(); } }
		/// <summary>
		/// Setting applies the same cast as Add; getting a missing key throws whatever the source
		/// throws.
		/// </summary>
		DataComponent IDictionary<ArchetypeID, DataComponent>.this[ArchetypeID key] { get { return source[key]; } set { source[key] = (ArchetypeComponent)value; } }

		void ICollection<KeyValuePair<ArchetypeID, DataComponent>>.Add(KeyValuePair<ArchetypeID, DataComponent> item) { throw new NotImplementedException(); }
		void ICollection<KeyValuePair<ArchetypeID, DataComponent>>.Clear() { source.Clear(); }
		bool ICollection<KeyValuePair<ArchetypeID, DataComponent>>.Contains(KeyValuePair<ArchetypeID, DataComponent> item) { throw new NotImplementedException(); }
		void ICollection<KeyValuePair<ArchetypeID, DataComponent>>.CopyTo(KeyValuePair<ArchetypeID, DataComponent>[] array, int arrayIndex) { throw new NotImplementedException(); }
		int ICollection<KeyValuePair<ArchetypeID, DataComponent>>.Count { get { return source.Count; } }
		bool ICollection<KeyValuePair<ArchetypeID, DataComponent>>.IsReadOnly { get { return source.IsReadOnly; } }
		bool ICollection<KeyValuePair<ArchetypeID, DataComponent>>.Remove(KeyValuePair<ArchetypeID, DataComponent> item) { throw new NotImplementedException(); }

		IEnumerator<KeyValuePair<ArchetypeID, DataComponent>> System.Collections.Generic.IEnumerable<KeyValuePair<ArchetypeID, DataComponent>>.GetEnumerator() { return new Enumerator(source.GetEnumerator()); }
		/// <summary>
		/// The non-generic enumerator yields the source's pairs unconverted, still typed with
		/// ArchetypeComponent values.
		/// </summary>
		IEnumerator System.Collections.IEnumerable.GetEnumerator() { return source.GetEnumerator(); }

		/// <summary>
		/// Wraps the source enumerator and builds a fresh pair on each Current read; MoveNext,
		/// Reset and Dispose pass straight through.
		/// </summary>
		private class Enumerator : IEnumerator<KeyValuePair<ArchetypeID, DataComponent>>
		{
			private readonly IEnumerator<KeyValuePair<ArchetypeID, ArchetypeComponent>> source;

			public Enumerator(IEnumerator<KeyValuePair<ArchetypeID, ArchetypeComponent>> source) { this.source = source; }

			public KeyValuePair<ArchetypeID, DataComponent> Current
			{
				get
				{
					var next  = source.Current;
					var value = next.Key;
					var type  = next.Value;
					// The pair keeps the source's key and component in place; only the value's
					// static type widens.
					return new KeyValuePair<ArchetypeID, DataComponent>(value, type);
				}
			}

			void IDisposable.Dispose() { source.Dispose(); }
			object IEnumerator.Current { get { return Current; } }
			bool IEnumerator.MoveNext() { return source.MoveNext(); }
			void IEnumerator.Reset() { source.Reset(); }
		}
	}
}
