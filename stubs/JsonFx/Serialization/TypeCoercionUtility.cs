// Stand-in replacing the JsonFx library's TypeCoercionUtility: turns read values into the types of the members they fill.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using JsonFx.Serialization.Resolvers;

namespace JsonFx.Serialization
{
    public class TypeCoercionUtility
    {
        private readonly bool AllowNullValueTypes;

        public TypeCoercionUtility(DataReaderSettings settings, bool allowNullValueTypes)
        {
            this.AllowNullValueTypes = allowNullValueTypes;
        }

        // No target type (or object) keeps the value as read.
        public object CoerceType(Type targetType, object value)
        {
            if (targetType == null || targetType == typeof(object))
                return value;
            Type underlying = Nullable.GetUnderlyingType(targetType);
            if (value == null)
            {
                if (!targetType.IsValueType || underlying != null)
                    return null;
                if (!this.AllowNullValueTypes)
                    throw new InvalidCastException("null for value type " + targetType.FullName);
                return Activator.CreateInstance(targetType);
            }
            targetType = underlying ?? targetType;
            if (targetType.IsInstanceOfType(value))
                return value;
            if (targetType.IsEnum)
                return value is string ? Enum.Parse(targetType, (string)value, true) : Enum.ToObject(targetType, value);
            if (targetType == typeof(Guid))
                return new Guid(Convert.ToString(value, CultureInfo.InvariantCulture));
            if (targetType == typeof(string))
                return Convert.ToString(value, CultureInfo.InvariantCulture);
            return Convert.ChangeType(value, targetType, CultureInfo.InvariantCulture);
        }

        // No target type (or object) or a generic IDictionary gives a Dictionary.
        public object InstantiateObjectDefaultCtor(Type targetType)
        {
            if (targetType == null || targetType == typeof(object))
                return new Dictionary<string, object>();
            if (targetType.IsInterface && targetType.IsGenericType && targetType.GetGenericTypeDefinition() == typeof(IDictionary<,>))
                targetType = typeof(Dictionary<,>).MakeGenericType(targetType.GetGenericArguments());
            return Activator.CreateInstance(targetType, true);
        }

        // Without a member map the value goes into a dictionary instance under its name, or nowhere.
        public void SetMemberValue(object instance, Type targetType, MemberMap map, string memberName, object value)
        {
            if (map == null)
            {
                IDictionary dictionary = instance as IDictionary;
                if (dictionary != null)
                    dictionary[memberName] = value;
                return;
            }
            map.SetValue(instance, this.CoerceType(map.Type, value));
        }

        // No target type (or object) gives object[]; else an array, a List or a collection built from one.
        public object CoerceCollection(Type targetType, Type itemType, IEnumerable items)
        {
            if (targetType == null || targetType == typeof(object))
                targetType = typeof(object[]);
            itemType = itemType ?? typeof(object);
            Type listType = typeof(List<>).MakeGenericType(itemType);
            IList list = (IList)Activator.CreateInstance(listType);
            foreach (object item in items)
                list.Add(this.CoerceType(itemType, item));
            if (targetType.IsArray)
            {
                Array array = Array.CreateInstance(itemType, list.Count);
                list.CopyTo(array, 0);
                return array;
            }
            if (targetType.IsAssignableFrom(listType))
                return list;
            foreach (ConstructorInfo ctor in targetType.GetConstructors())
            {
                ParameterInfo[] parameters = ctor.GetParameters();
                if (parameters.Length == 1 && parameters[0].ParameterType.IsAssignableFrom(listType))
                    return ctor.Invoke(new object[] { list });
            }
            object collection = this.InstantiateObjectDefaultCtor(targetType);
            MethodInfo add = targetType.GetMethod("Add", new Type[] { itemType });
            foreach (object item in list)
                add.Invoke(collection, new object[] { item });
            return collection;
        }

        // The item type of an array or IEnumerable<T>; null for anything else.
        public static Type GetElementType(Type type)
        {
            if (type == null)
                return null;
            if (type.IsArray)
                return type.GetElementType();
            if (type == typeof(string))
                return null;
            Type enumerable = type.IsInterface && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IEnumerable<>)
                ? type : type.GetInterface("System.Collections.Generic.IEnumerable`1");
            return enumerable == null ? null : enumerable.GetGenericArguments()[0];
        }
    }
}
