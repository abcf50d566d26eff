// Stand-in for the game engine's JsonUtility: reads and writes the fields the engine would save
// (public ones and those marked SerializeField, not NonSerialized) as a JSON object.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static string ToJson(object obj)
        {
            using (var stream = new MemoryStream())
            {
                using (var writer = new Utf8JsonWriter(stream))
                {
                    writer.WriteStartObject();
                    foreach (var field in savedFields(obj.GetType()))
                    {
                        writer.WritePropertyName(field.Name);
                        JsonSerializer.Serialize(writer, field.GetValue(obj), field.FieldType);
                    }
                    writer.WriteEndObject();
                }
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        /// <summary>Sets the saved fields named in the JSON and leaves the others as they are.</summary>
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            using (var document = JsonDocument.Parse(json))
            {
                foreach (var field in savedFields(objectToOverwrite.GetType()))
                {
                    JsonElement value;
                    if (document.RootElement.TryGetProperty(field.Name, out value))
                        field.SetValue(objectToOverwrite, value.Deserialize(field.FieldType));
                }
            }
        }

        private static IEnumerable<FieldInfo> savedFields(Type type)
        {
            for (; type != null && type != typeof(object); type = type.BaseType)
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((field.IsPublic || field.IsDefined(typeof(SerializeField), false))
                        && !field.IsDefined(typeof(NonSerializedAttribute), false))
                        yield return field;
        }

        /// <summary>A new object from the JSON, or the default for no JSON at all.</summary>
        public static T FromJson<T>(string json)
        {
            if (string.IsNullOrEmpty(json))
                return default(T);
            return JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
        }

        /// <summary>A new object of the given type from the JSON.</summary>
        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json))
                return null;
            return JsonSerializer.Deserialize(json, type, new JsonSerializerOptions { IncludeFields = true });
        }

        public static string ToJson(object obj, bool prettyPrint)
        {
            if (!prettyPrint)
                return ToJson(obj);
            using (var document = JsonDocument.Parse(ToJson(obj)))
                return JsonSerializer.Serialize(document.RootElement, new JsonSerializerOptions { WriteIndented = true });
        }
    }
}
