/*
 * Reflection helpers that look up custom attributes on members, inherited ones included, and
 * memoize the results per thread, plus a class attribute that stores a hinting field name.
 * GetAttribute, GetAttributes and HasAttribute all go through GetAttributesInternal, which on a
 * miss fills both the attribute-array cache and the boolean presence cache, so HasAttribute needs
 * no lookup of its own. Each cache is ThreadStatic and created lazily on first use in a thread, so
 * no locking is needed, but every thread builds its own copy.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace core.data.JSON
{
	public static class TypeHelper
	{
		[ThreadStatic]
		private static Dictionary<MemberInfoTypePair, Attribute[]> _typeAttributeLookup;
		/// <summary>
		/// Lazy creation is needed because a ThreadStatic field starts out null on every thread
		/// other than the one that ran any static initializer.
		/// </summary>
		private static Dictionary<MemberInfoTypePair, Attribute[]> typeAttributeLookup
		{
			get {
				if (_typeAttributeLookup == null) {
					_typeAttributeLookup = new Dictionary<MemberInfoTypePair, Attribute[]>(MemberInfoTypePairComparer.Default);
				}

				return _typeAttributeLookup;
			}
		}

		[ThreadStatic]
		private static Dictionary<MemberInfoTypePair, bool> _hasAttributeCache;
		private static Dictionary<MemberInfoTypePair, bool> hasAttributeCache
		{
			get
			{
				if (_hasAttributeCache == null)
				{
					_hasAttributeCache = new Dictionary<MemberInfoTypePair, bool>(MemberInfoTypePairComparer.Default);
				}

				return _hasAttributeCache;
			}
		}

		[ThreadStatic]
		private static Dictionary<MemberInfo, bool> _attributeAllowMultipleCache;
		private static Dictionary<MemberInfo, bool> attributeAllowMultipleCache
		{
			get
			{
				if (_attributeAllowMultipleCache == null)
				{
					_attributeAllowMultipleCache = new Dictionary<MemberInfo, bool>();
				}

				return _attributeAllowMultipleCache;
			}
		}

		private static readonly Type AttributeUsageType = typeof(AttributeUsageAttribute);
		/// <summary>
		/// Looks up AttributeUsage with inheritance, so an attribute type without its own usage
		/// takes the one from its base attribute class; the answer is then cached for this thread.
		/// </summary>
		private static bool AttributeAllowsMultiple(Type attributeType)
		{
			bool v;
			if (!attributeAllowMultipleCache.TryGetValue(attributeType, out v))
			{
				v = ((AttributeUsageAttribute[]) attributeType.GetCustomAttributes(AttributeUsageType, true))[0].AllowMultiple;

				attributeAllowMultipleCache[attributeType] = v;
			}

			return v;
		}

		private struct MemberInfoTypePair : IEquatable<MemberInfoTypePair>
		{
			public readonly MemberInfo Member;
			public readonly Type Type;

			public MemberInfoTypePair(MemberInfo member, Type type)
			{
				this.Member = member;
				this.Type = type;
			}

			public override int GetHashCode()
			{
				// Doubling the Type hash keeps swapped pairs apart: hashes 5 and 3 give 5^6=3,
				// swapped they give 3^10=9, and two equal hashes no longer XOR to 0.
				return Member.GetHashCode() ^ (Type.GetHashCode()*2);
			}

			public bool Equals(MemberInfoTypePair other)
			{
				return this.Member == other.Member && this.Type == other.Type;
			}
		}

		/// <summary>
		/// Comparer handed to both pair-keyed caches; it only forwards to the struct's own
		/// GetHashCode and Equals.
		/// </summary>
		private sealed class MemberInfoTypePairComparer : EqualityComparer<MemberInfoTypePair>
		{
			public static readonly MemberInfoTypePairComparer Default = new MemberInfoTypePairComparer();

			private MemberInfoTypePairComparer() { }

			public override int GetHashCode(MemberInfoTypePair obj)
			{
				return obj.GetHashCode();
			}

			public override bool Equals(MemberInfoTypePair x, MemberInfoTypePair y)
			{
				return x.Equals(y);
			}
		}

		public static bool HasAttribute(this MemberInfo type, Type attributeType)
		{
			// A null member returns false before any cache is touched.
			if (type == null)
			{
				return false;
			}

			bool b;
			MemberInfoTypePair pair = new MemberInfoTypePair(type, attributeType);
			// On a miss, GetAttributesInternal records presence as a side effect, so the next call
			// for the same pair hits this cache.
			if (!hasAttributeCache.TryGetValue(pair, out b))
			{
				b = (GetAttributesInternal(type, attributeType).Length > 0);
			}

			return b;
		}

		/// <summary>
		/// Returns the cached array instance itself, so a caller that modifies it changes what
		/// later calls on this thread see.
		/// </summary>
		public static Attribute[] GetAttributes(this MemberInfo type, Type attributeType)
		{
			return GetAttributesInternal(type, attributeType);
		}

		/// <summary>
		/// Returns the first match or null; when several match and the attribute type allows
		/// multiple, it logs a Unity warning but still returns the first.
		/// </summary>
		public static Attribute GetAttribute(this MemberInfo type, Type attributeType)
		{
			var attribs = GetAttributesInternal(type, attributeType);
			if (attribs.Length > 0)
			{
				if (attribs.Length > 1 && AttributeAllowsMultiple(attributeType))
				{
					UnityEngine.Debug.LogWarningFormat("Type {0} has multiple {1} defined, consider using GetAttributes instead", type.Name, attributeType.FullName);
				}

				return attribs[0];
			}
			
			return null;
		}

		/// <summary>
		/// Caches every GetCustomAttributes result, an empty array included, so members lacking the
		/// attribute are not reflected on again.
		/// </summary>
		private static Attribute[] GetAttributesInternal(MemberInfo type, Type attributeType)
		{
			Attribute[] attribs;
			MemberInfoTypePair pair = new MemberInfoTypePair(type, attributeType);
			if (!typeAttributeLookup.TryGetValue(pair, out attribs))
			{
				attribs = (Attribute[]) type.GetCustomAttributes(attributeType, true);
				typeAttributeLookup[pair] = attribs;
				hasAttributeCache[pair] = (attribs.Length > 0);
			}

			return attribs;
		}
	}

	/// <summary>
	/// Class-only, inherited, single-use attribute holding the field name passed to its
	/// constructor.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited=true, AllowMultiple=false)] 
	public sealed class TypeHintingAttribute : Attribute
	{
		#region Fields
		
		public readonly string HintingField;
		
		#endregion Fields
		
		#region Init

		public TypeHintingAttribute(string hintingField)
		{
			this.HintingField = hintingField;
		}
		
		#endregion Init
	}

}
