// Stand-in for Unity's built-in components and assets (renderers, Animator, Rigidbody2D, audio, Material, TextAsset, WWW), attributes, JsonUtility and RectTransformUtility: state in plain fields, nothing renders or plays.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public string sortingLayerName = "Default";
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public Vector2 size = Vector2.one;
    }

    public sealed class LineRenderer : Renderer
    {
        public Vector3[] positions = new Vector3[2];
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
    }

    public enum AnimatorUpdateMode { Normal, AnimatePhysics, UnscaledTime }

    // Keeps the last trigger set and the bool parameters; plays nothing.
    public sealed class Animator : Behaviour
    {
        public AnimatorUpdateMode updateMode;
        public string lastTrigger;
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetTrigger(string name) => lastTrigger = name;
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var b) && b;
    }

    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    // No physics runs: the body type is kept, nothing falls.
    public sealed class Rigidbody2D : Component
    {
        public RigidbodyType2D bodyType;
    }

    public sealed class Sprite : Object { }

    public sealed class AudioClip : Object { }

    // Keeps the clip it was told to play; no sound.
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public void Play() { }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();
        readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public Material() { }
        public Material(Material source)
        {
            name = source.name;
            foreach (var kv in source.vectors) vectors[kv.Key] = kv.Value;
            foreach (var kv in source.ints) ints[kv.Key] = kv.Value;
        }
        public void SetVector(string name, Vector4 value) => vectors[name] = value;
        public Vector4 GetVector(string name) => vectors.TryGetValue(name, out var v) ? v : default;
        public void SetInt(string name, int value) => ints[name] = value;
        public int GetInt(string name) => ints.TryGetValue(name, out var v) ? v : 0;
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    // A real HTTP GET, done before the constructor returns (so frames run unpaced still see the answer); text is "" on failure.
    public class WWW
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        public WWW(string url)
        {
            try { text = http.GetStringAsync(url).GetAwaiter().GetResult(); }
            catch (Exception) { text = ""; }
        }
        public bool isDone => true;
        public string text { get; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    // AddComponent adds the required component first when it is missing.
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    // Hands on to System.Text.Json: public fields only, as Unity's serializer (properties are left out).
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions plain = new JsonSerializerOptions
        {
            IncludeFields = true,
            NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals,
            TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { FieldsOnly } },
        };
        static readonly JsonSerializerOptions pretty = new JsonSerializerOptions(plain) { WriteIndented = true };
        static void FieldsOnly(JsonTypeInfo ti)
        {
            if (ti.Kind != JsonTypeInfoKind.Object) return;
            for (int i = ti.Properties.Count - 1; i >= 0; i--)
                if (ti.Properties[i].AttributeProvider is PropertyInfo) ti.Properties.RemoveAt(i);
        }
        public static string ToJson(object obj, bool prettyPrint = false) =>
            obj == null ? "" : JsonSerializer.Serialize(obj, obj.GetType(), prettyPrint ? pretty : plain);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, plain);
    }

    public static class RectTransformUtility
    {
        // Nothing is rendered, so the screen point is taken as a world point.
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = rect.InverseTransformPoint(screenPoint);
            return true;
        }
    }
}
