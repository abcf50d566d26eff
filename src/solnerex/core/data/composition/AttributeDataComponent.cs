using System.Collections;
using System.Collections.Generic;
using solnerex.core.attributes;

namespace solnerex.core.data.composition
{
	/// <summary>
	/// Base for components exposing attributes by int key or typed definition. Both lookups return
	/// null when nothing is stored.
	/// </summary>
	public abstract class AttributeDataComponent : DataComponent, IHasAttributes
	{
		/// <summary>
		/// Gets the attribute for the given key.
		/// </summary>
		/// <param name="key">Key for attribute.</param>
		/// <returns>The stored attribute or null.</returns>
		public abstract IAttribute GetAttribute( int key );

		/// <summary>
		/// Gets the attribute for the given key.
		/// </summary>
		/// <param name="definition">Attribute key definition.</param>
		/// <typeparam name="V">The Attribute's Value type.</typeparam>
		/// <returns>If found, the attribute, otherwise null.</returns>
		public abstract IAttribute<V> GetAttribute<V>( AttributeDefinition<V> definition );

		public abstract IEnumerator<IAttribute> GetEnumerator();

		/// <summary>
		/// The non-generic enumerator forwards to the typed one, so subclasses implement
		/// enumeration once.
		/// </summary>
		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}
	}
}
