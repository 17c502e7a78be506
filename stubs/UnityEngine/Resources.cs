// Stand-in for the Unity engine (UnityEngine): Resources reads Resources/<path>.* beside the build; JsonUtility fills serialized fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            string directory = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", System.IO.Path.GetDirectoryName(path));
            string name = System.IO.Path.GetFileName(path);
            string file = Directory.Exists(directory) ? Directory.GetFiles(directory, name + ".*").FirstOrDefault() : null;
            if (file == null)
                return null;
            if (typeof(T) == typeof(TextAsset))
                return new TextAsset { name = name, text = File.ReadAllText(file) } as T;
            if (typeof(ScriptableObject).IsAssignableFrom(typeof(T)))
            {
                var asset = ScriptableObject.CreateInstance(typeof(T));
                asset.name = name;
                JsonUtility.FromJsonOverwrite(File.ReadAllText(file), asset);
                return (T)(Object)asset;
            }
            // Any other asset type comes back empty, carrying only its name; Unity loads the
            // asset's real data.
            var clip = (T)Activator.CreateInstance(typeof(T));
            clip.name = name;
            return clip;
        }
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json) => (T)Read(JsonDocument.Parse(json).RootElement, typeof(T), null);

        public static void FromJsonOverwrite(string json, object objectToOverwrite) => Read(JsonDocument.Parse(json).RootElement, objectToOverwrite.GetType(), objectToOverwrite);

        private static object Read(JsonElement json, Type type, object target)
        {
            if (json.ValueKind == JsonValueKind.Null)
                return null;
            if (type == typeof(string))
                return json.GetString();
            if (type == typeof(bool))
                return json.GetBoolean();
            if (type.IsEnum)
                return Enum.Parse(type, json.ToString());
            if (type.IsPrimitive)
                return Convert.ChangeType(json.GetDouble(), type);
            // A JSON string becomes a new inactive persistent GameObject here; Unity's JsonUtility
            // does not build GameObjects from JSON.
            if (type == typeof(GameObject))
            {
                var prefab = new GameObject(json.GetString());
                prefab.SetActive(false);
                Object.DontDestroyOnLoad(prefab);
                return prefab;
            }
            if (typeof(IList).IsAssignableFrom(type))
            {
                var elementType = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(elementType));
                foreach (var item in json.EnumerateArray())
                    list.Add(Read(item, elementType, null));
                if (!type.IsArray)
                    return list;
                var array = Array.CreateInstance(elementType, list.Count);
                list.CopyTo(array, 0);
                return array;
            }
            target = target ?? Activator.CreateInstance(type);
            foreach (var field in Serialization.Fields(type))
                if (json.TryGetProperty(field.Name, out var value))
                    field.SetValue(target, Read(value, field.FieldType, null));
            return target;
        }
    }
}
