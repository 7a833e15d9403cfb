// Stand-in for Unity's Time, Input, Screen, Application, PlayerPrefs, JsonUtility and Resources: not Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;

        public static float time { get; private set; }
        public static float deltaTime { get { return Runtime.FrameTime * timeScale; } }
        /// <summary>
        /// Tied to the same frame time as deltaTime here, whereas in Unity it is a separate
        /// setting, 0.02 s by default.
        /// </summary>
        public static float fixedDeltaTime { get { return Runtime.FrameTime; } }

        internal static void Advance() { time += deltaTime; }

        internal static void Reset()
        {
            time = 0f;
            timeScale = 1f;
        }
    }

    public enum KeyCode { E, F, P, Escape }

    public enum TouchPhase { Began, Stationary }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        class Held
        {
            public Vector2? Position;
            public KeyCode? Key;
            public int FramesLeft;
            public int FramesDone;
        }

        static readonly List<Held> _held = new List<Held>();
        static Touch[] _touches = new Touch[0];

        internal static void Hold(Vector2? position, KeyCode? key, int frames)
        {
            _held.Add(new Held { Position = position, Key = key, FramesLeft = frames });
        }

        internal static void BeginFrame()
        {
            _touches = _held.Where(h => h.Position.HasValue).Select(h => new Touch
            {
                position = h.Position.Value,
                phase = h.FramesDone == 0 ? TouchPhase.Began : TouchPhase.Stationary
            }).ToArray();
        }

        internal static void EndFrame()
        {
            foreach (var held in _held)
            {
                held.FramesDone++;
                held.FramesLeft--;
            }
            _held.RemoveAll(h => h.FramesLeft <= 0);
        }

        internal static void Reset()
        {
            _held.Clear();
            _touches = new Touch[0];
        }

        public static Touch[] touches { get { return (Touch[])_touches.Clone(); } }
        public static int touchCount { get { return _touches.Length; } }

        public static bool GetKey(KeyCode key) { return _held.Any(h => h.Key == key); }

        public static bool GetKeyDown(KeyCode key) { return _held.Any(h => h.Key == key && h.FramesDone == 0); }

        // A finger on the screen holds mouse button 0 too, as in Unity.
        public static bool GetMouseButton(int button) { return button == 0 && _touches.Length > 0; }

        // "Cancel" is the back key (Escape).
        public static bool GetButton(string buttonName) { return buttonName == "Cancel" && GetKey(KeyCode.Escape); }
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1920;
        public static int height { get; internal set; } = 1080;
    }

    public static class Application
    {
        internal static bool _quit;

        public static bool isEditor { get { return false; } }
        public static string persistentDataPath { get; internal set; } = ".";
        public static int targetFrameRate { get; set; } = -1;

        /// <summary>
        /// Only sets a flag and prints; Unity's Quit ends the player.
        /// </summary>
        public static void Quit()
        {
            _quit = true;
            Console.WriteLine("Application.Quit");
        }

        /// <summary>
        /// Only prints the URL; Unity opens it.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("Application.OpenURL: " + url); }
    }

    // Kept in PlayerPrefs.json under persistentDataPath, written on every change.
    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> _values;
        static string _loadedFrom;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (_values == null || _loadedFrom != FilePath)
                {
                    _loadedFrom = FilePath;
                    _values = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, JsonElement>();
                }
                return _values;
            }
        }

        internal static void Reset() { _values = null; }

        static void Set(string key, object value)
        {
            Values[key] = JsonSerializer.SerializeToElement(value);
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out var v) && v.TryGetInt32(out var i) ? i : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return Values.TryGetValue(key, out var v) && v.TryGetSingle(out var f) ? f : defaultValue;
        }
    }

    // Public and [SerializeField] fields, enums as numbers, as Unity's JsonUtility writes them.
    public static class JsonUtility
    {
        public static string ToJson(object obj) { return Write(obj, obj.GetType()).ToJsonString(); }

        public static T FromJson<T>(string json) { return (T)Read(Parse(json), typeof(T), null); }

        internal static void FromJsonOverwrite(string json, object objectToOverwrite) { Read(Parse(json), objectToOverwrite.GetType(), objectToOverwrite); }

        static JsonNode Parse(string json)
        {
            try { return JsonNode.Parse(json); }
            catch (JsonException e) { throw new ArgumentException("JSON parse error: " + e.Message); }
        }

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            // Public readonly fields are written and read here, though Unity's serializer skips
            // them. Private [SerializeField] fields declared in a base class are missed, because
            // GetFields returns only the type's own private fields, while Unity serializes them.
            return type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)));
        }

        static JsonNode Write(object value, Type type)
        {
            if (value == null) return null;
            if (type.IsEnum) return JsonValue.Create(Convert.ToInt32(value));
            if (type.IsPrimitive || type == typeof(string)) return JsonValue.Create(value);
            if (value is IList list)
            {
                var array = new JsonArray();
                var itemType = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                foreach (var item in list) array.Add(Write(item, itemType));
                return array;
            }
            var node = new JsonObject();
            foreach (var field in Fields(type)) node[field.Name] = Write(field.GetValue(value), field.FieldType);
            return node;
        }

        static object Read(JsonNode node, Type type, object target)
        {
            if (node == null) return null;
            if (type.IsEnum) return Enum.ToObject(type, node.GetValue<int>());
            if (type.IsPrimitive || type == typeof(string)) return node.Deserialize(type);
            if (typeof(IList).IsAssignableFrom(type))
            {
                var itemType = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                var items = node.AsArray().Select(n => Read(n, itemType, null)).ToList();
                if (type.IsArray)
                {
                    var array = Array.CreateInstance(itemType, items.Count);
                    for (int i = 0; i < items.Count; i++) array.SetValue(items[i], i);
                    return array;
                }
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in items) list.Add(item);
                return list;
            }
            if (target == null)
                target = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
                    ? Activator.CreateInstance(type, true)
                    : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
            var obj = node.AsObject();
            foreach (var field in Fields(type))
                if (obj.TryGetPropertyValue(field.Name, out var value)) field.SetValue(target, Read(value, field.FieldType, null));
            return target;
        }
    }

    // Loads JSON files from the Resources folder beside the build.
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            // Only ScriptableObject types are loaded, from a .json file; any other type gives
            // null, while Unity's Load returns prefabs, textures and other assets too.
            if (!File.Exists(file) || !typeof(ScriptableObject).IsAssignableFrom(typeof(T))) return null;
            var asset = ScriptableObject.CreateInstance(typeof(T));
            JsonUtility.FromJsonOverwrite(File.ReadAllText(file), asset);
            asset.name = Path.GetFileName(path);
            return (T)(Object)asset;
        }
    }
}
