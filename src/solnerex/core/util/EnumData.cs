/*
 * Caches an enum's names, int values and typed values in three parallel read-only lists that share
 * one index order. The generic subclass adds a map from name to value, and its lookups go by index
 * between the lists.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace solnerex.core.util
{
	public abstract class EnumData
	{
		public readonly ReadOnlyCollection<string> Names;
		public readonly ReadOnlyCollection<int> IntValues;

		protected readonly Array values;

		protected EnumData( Type enumType )
		{
			this.values = Enum.GetValues( enumType );
			var enumNames = new List<string>( Enum.GetNames( enumType ) );
			var enumInts = new List<int>( this.values.Length );
			foreach( var value in this.values )
			{
				// Unboxing to int works only for enums whose underlying type is int; any other
				// underlying type throws InvalidCastException here.
				enumInts.Add( (int)value );
			}

			this.Names = new ReadOnlyCollection<string>( enumNames );
			this.IntValues = new ReadOnlyCollection<int>( enumInts );
		}
	}

	public sealed class EnumData<T> : EnumData where T : struct
	{
		public readonly ReadOnlyCollection<T> Values;

		private readonly Dictionary<string, T> valueMap;

		public EnumData() : base( typeof( T ) )
		{
			var enumValues = new List<T>( this.values.Length );
			foreach (T value in this.values)
			{
				enumValues.Add( value );
			}

			this.valueMap = new Dictionary<string, T>( this.values.Length );
			for( var i = 0; i < this.Names.Count; i++ )
			{
				// Enum.GetNames and Enum.GetValues return their entries in the same order, so
				// index i pairs a name with its value.
				this.valueMap.Add( this.Names[ i ], (T)this.values.GetValue( i ) );
			}

			this.Values = new ReadOnlyCollection<T>( enumValues );
		}

		public bool TryParse( string name, out T value )
		{
			return this.valueMap.TryGetValue( name, out value );
		}

		public bool FromInt( int i, out T value )
		{
			// When several names share an int, the first match by index wins; an unknown int gives
			// default(T) and false.
			var index = this.IntValues.IndexOf( i );
			value = index >= 0 ? this.Values[ index ] : default(T);

			return index >= 0;
		}

		public int IntValue( T value )
		{
			// A value not defined in the enum gives index -1, and the indexer then throws.
			var index = this.Values.IndexOf( value );
			return this.IntValues[ index ];
		}

		public string GetName( T value )
		{
			var index = this.Values.IndexOf( value );
			return this.Names[ index ];
		}

		public string GetName( int value )
		{
			// Unlike the typed overload, this returns null for an unknown int instead of throwing.
			string name = null;
			var index = this.IntValues.IndexOf( value );
			if( index >= 0 )
			{
				name = this.Names[ index ];
			}

			return name;
		}
	}
}
