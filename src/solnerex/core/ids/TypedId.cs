/*
 * Wraps a Guid in a class typed by its own subclass, so CompareTo only accepts an ID of the same
 * kind. Equality, hashing, ToString and the Guid and string casts all go through the wrapped Guid.
 * The static helpers handle null: == treats two nulls as equal, and Compare puts null first.
 */
using System;
using core.data.JSON;

namespace solnerex.core.ids
{
	[Serializable]
	[SerializedLike(typeof(string))]
	public abstract class TypedID<T> : IComparable<T> where T :TypedID<T>
	{
		protected readonly Guid _ID;

		#region Constructors
		protected TypedID( string id )
		{
			// new Guid throws on null or on a string that is not in a Guid format.
			_ID = new Guid(id);
		}

		protected TypedID( Guid id )
		{
			_ID = id;
		}
		#endregion

		#region IComparable Implementation

		public int CompareTo( T other )
		{
			// other must not be null, because its field is read directly.
			return _ID.CompareTo( other._ID );
		}

		#endregion

		#region ToString methods
		public override string ToString()
		{
			return _ID.ToString();
		}

		public string ToString( string format )
		{
			return _ID.ToString( format );
		}
		#endregion

		#region Other System.Object methods

		public override bool Equals( object obj )
		{

			// The type check makes a null obj return false.
			return (obj is TypedID<T>) && Equals( this, (TypedID<T>) obj );
		}

		/// <summary>
		/// Unlike ==, this reads other's field with no null check.
		/// </summary>
		public bool IdEquals( TypedID<T> other)
		{
			return _ID == other._ID;
		}

		protected static bool Equals( TypedID<T> id1, TypedID<T> id2 )
		{
			if( ReferenceEquals( id1, id2 ) ) 
				return true;
			if( ReferenceEquals( null, id1 ) || ReferenceEquals( null, id2 ) )
				return false;
			return id1._ID == id2._ID;
		}

		protected static int Compare( TypedID<T> id1, TypedID<T> id2 )
		{
			if( ReferenceEquals( id1, id2 ) ) 
				return 0;
			if( ReferenceEquals( null, id1 ) )
				return -1;
			if( ReferenceEquals( null, id2 ) )
				return 1;
			return id1._ID.CompareTo( id2._ID );
		}

		public override int GetHashCode()
		{
			return _ID.GetHashCode();
		}

		public static int GetHashCode( TypedID<T> id )
		{
			// Null-safe hash: a null ID hashes to 0.
			return id != null? id.GetHashCode(): 0;
		}
		#endregion

		#region Operators
		public static bool operator ==( TypedID<T> id1, TypedID<T> id2 )
		{
			return Equals( id1, id2);
		}

		public static bool operator !=( TypedID<T> id1, TypedID<T> id2)
		{
			return !Equals( id1, id2);
		}

		public static explicit operator Guid(TypedID<T> id)
		{
			// A null ID becomes Guid.Empty here, while the string cast turns null into null.
			return id != null ? id._ID : Guid.Empty;
		}

		public static explicit operator string(TypedID<T> id)
		{
			return id != null ? id.ToString(): null;
		}
		#endregion

	}

	/// <summary>
	/// Concrete ID type with no extra members, for wrapping a Guid or a Guid string directly.
	/// </summary>
	public class WrappedID : TypedID<WrappedID>
	{
		public WrappedID(string id) : base(id)
		{
		}

		public WrappedID(Guid id) : base(id)
		{
		}
	}
}
