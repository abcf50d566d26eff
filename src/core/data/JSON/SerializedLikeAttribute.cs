/*
 * Class-only, inherited, single-use attribute that keeps the Type given to its constructor in a
 * readonly field.
 */
using System;

namespace core.data.JSON
{
	[AttributeUsage(AttributeTargets.Class, Inherited=true, AllowMultiple=false)] 
	public class SerializedLikeAttribute : Attribute
	{
		#region Fields
		
		public readonly Type Type;
		
		#endregion Fields
		
		#region Init

		public SerializedLikeAttribute(Type type)
		{
			this.Type = type;
		}
		
		#endregion Init
	}
}
