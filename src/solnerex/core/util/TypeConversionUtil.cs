/*
 * Decides whether a value of one runtime type can become another type, and builds a delegate that
 * performs the conversion. Strategies are tried in a fixed order: plain assignability, string to
 * enum through EnumUtil, a one-argument constructor on the target, then an implicit or explicit
 * operator found by reflection. Each Has check calls the matching Get builder and tests for null,
 * so IsConvertibleFrom and GetConversionFunction accept the same cases. Nothing is cached, so
 * every call reflects over the types again.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace solnerex.core.util
{
	public static class TypeConversionUtil
	{
		public delegate object ConversionFunction(object convertible);

		public static bool IsConvertibleFrom(this Type targetType, Type sourceType)
		{
			if (targetType.IsAssignableFrom(sourceType) ||
			    HasEnumConversion(sourceType, targetType) ||
			    HasConstructorConversion(sourceType, targetType) ||
			    HasOperatorConversion(sourceType, targetType))
			{
				return true;
			}
			return false;
		}

		public static object ConvertTo(this object source, Type targetType)
		{
			// When no conversion exists, GetConversionFunction returns null and invoking it
			// throws. A null source throws earlier, at GetType.
			return GetConversionFunction(source.GetType(), targetType)(source);
		}


		public static bool TryConvertTo(this object source, Type targetType, out object result)
		{
			// HACK: There appears to be a bug in .NET 3.5 runtimes: http://connect.microsoft.com/VisualStudio/feedback/details/381940/system-type-isassignablefrom-broken-for-generic-types#details
			// So avoid using IsAssignableFrom if the target type is Object, as it seems to break the runtime. Why? Who x-knows!
			if (targetType == typeof(Object))
			{
				result = source;
				return true;
			}

			// Checking before converting lets an unsupported pair return false with a null result
			// instead of throwing. A null source still throws here.
			var sourceType = source.GetType();

			if (IsConvertibleFrom(targetType, sourceType))
			{
				result = GetConversionFunction(sourceType, targetType)(source);
				return true;
			}
			result = null;
			return false;
		}

		
		public static ConversionFunction GetConversionFunction(Type sourceType, Type targetType)
		{
			if (targetType.IsAssignableFrom(sourceType))
			{
				// The object already fits the target type, so an identity delegate returns it
				// unchanged.
				return x => x;
			}

			// The ?? chain lets enum parsing win over a constructor, and a constructor win over an
			// operator. If all three are null, the result is null.
			return  GetEnumConversion(sourceType, targetType) ??
			        GetConstructorConversion(sourceType, targetType) ??
			        GetOperatorConversion(sourceType, targetType);
		}

		/// <summary>
		/// Returns a function of one argument that calls a constructor of 
		/// <code>targetType</code> with a single argument of type <code>sourceType</code>.
		/// </summary>
		private static ConversionFunction GetConstructorConversion(Type sourceType, Type targetType)
		{
			// Matches only a public instance constructor whose single parameter is exactly
			// sourceType. For example, target Uri with source string finds Uri(string).
			var constructor = targetType.GetConstructor(new[] { sourceType });
			return constructor == null
				? null
				: x => constructor.Invoke(new[] { x });
		}

		private static bool HasConstructorConversion(Type sourceType, Type targetType)
		{
			return GetConstructorConversion(sourceType, targetType) != null;
		}

		private static ConversionFunction GetCastingConversion(Type sourceType, Type targetType)
		{
			if (sourceType.IsSubclassOf(targetType))
			{
				return x => x;
			}

			return null;
		}

		private static bool HasCastingConversion(Type sourceType, Type targetType)
		{
			return GetCastingConversion(sourceType, targetType) != null;
		}

		private static ConversionFunction GetOperatorConversion(Type sourceType, Type targetType)
		{
			MethodBase conversionMethod = null;

			// Searches the source type first for a conversion operator whose return type is
			// exactly targetType. The first match in reflection order wins.
			conversionMethod =
				sourceType.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault(method =>
					(method.Name == "op_Implicit" || method.Name == "op_Explicit") &&
					method.ReturnType == targetType
				);

			if (conversionMethod == null)
			{
				// Falls back to operators declared on the target, matched by parameter type alone;
				// the return type is not compared in this branch.
				conversionMethod =
					targetType.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault(method =>
						(method.Name == "op_Implicit" || method.Name == "op_Explicit") &&
						method.GetParameters().All(param => param.ParameterType == sourceType)
					);
			}

			return conversionMethod == null ?
				null : x => conversionMethod.Invoke(null, new[] { x });
		}

		private static bool HasOperatorConversion(Type sourceType, Type targetType)
		{
			return GetOperatorConversion(sourceType, targetType) != null;
		}

		private static ConversionFunction GetEnumConversion(Type sourceType, Type targetType)
		{
			if (targetType.IsEnum && sourceType == typeof(string))
			{
				// The string and the enum type are passed to EnumUtil.ParseEnumOrUnsetObject,
				// which produces the result.
				return x => EnumUtil.ParseEnumOrUnsetObject(targetType, (string)x);
			}

			return null;
		}

		private static bool HasEnumConversion(Type sourceType, Type targetType)
		{
			return GetEnumConversion(sourceType, targetType) != null;
		}
	}
}
