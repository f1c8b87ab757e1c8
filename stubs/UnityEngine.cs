// Stand-in for the Unity engine (UnityEngine): the value types, the components and the helpers that
// the game's scripts call, written for this project from how they call them. Objects and the frame
// loop are in Engine.cs, physics in Physics2D.cs.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class SerializeField : Attribute { }

    public class HideInInspector : Attribute { }

    public class CreateAssetMenu : Attribute
    {
        public string fileName, menuName;
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new(0, 0);
        public static Vector2 up => new(0, 1);
        public static Vector2 down => new(0, -1);
        public static Vector2 right => new(1, 0);
        public float magnitude => MathF.Sqrt(x * x + y * y);
        public Vector2 normalized => magnitude > 1e-5f ? this / magnitude : zero;
        public static float Dot(Vector2 a, Vector2 b) => a.x * b.x + a.y * b.y;

        /// <summary>The unsigned angle in degrees.</summary>
        public static float Angle(Vector2 from, Vector2 to)
        {
            float m = from.magnitude * to.magnitude;
            return m < 1e-10f ? 0 : MathF.Acos(Math.Clamp(Dot(from, to) / m, -1f, 1f)) * Mathf.Rad2Deg;
        }

        public static Vector2 Reflect(Vector2 direction, Vector2 normal) => direction - 2 * Dot(direction, normal) * normal;
        public static Vector2 operator +(Vector2 a, Vector2 b) => new(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new(a.x - b.x, a.y - b.y);
        public static Vector2 operator -(Vector2 a) => new(-a.x, -a.y);
        public static Vector2 operator *(float f, Vector2 a) => new(a.x * f, a.y * f);
        public static Vector2 operator *(Vector2 a, float f) => f * a;
        public static Vector2 operator /(Vector2 a, float f) => new(a.x / f, a.y / f);
        public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
        public override string ToString() => $"({x:0.00}, {y:0.00})";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new(0, 0);
        public static Vector3 one => new(1, 1, 1);
        public static Vector3 up => new(0, 1);
        public static Vector3 right => new(1, 0);
        public static Vector3 forward => new(0, 0, 1);
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : zero;
        public static Vector3 Cross(Vector3 a, Vector3 b) => new(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(float f, Vector3 a) => new(a.x * f, a.y * f, a.z * f);
        public static Vector3 operator *(Vector3 a, float f) => f * a;
        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
    }

    public struct Vector2Int
    {
        public int x, y;
        public Vector2Int(int x, int y) { this.x = x; this.y = y; }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new(0, 0, 0, 1);

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            Vector3 n = axis.normalized * MathF.Sin(angle * Mathf.Deg2Rad / 2);
            return new Quaternion(n.x, n.y, n.z, MathF.Cos(angle * Mathf.Deg2Rad / 2));
        }

        /// <summary>Only the turn about z, 0..360, which is all a 2D level has.</summary>
        public Vector3 eulerAngles =>
            new(0, 0, (MathF.Atan2(2 * (w * z + x * y), 1 - 2 * (y * y + z * z)) * Mathf.Rad2Deg + 360) % 360);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Vector3 u = new(q.x, q.y, q.z), t = 2 * Vector3.Cross(u, v);
            return v + q.w * t + Vector3.Cross(u, t);
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new(1, 1, 1);
    }

    public static class Mathf
    {
        public const float Deg2Rad = MathF.PI / 180, Rad2Deg = 180 / MathF.PI;
        public static float Abs(float f) => Math.Abs(f);
        public static int Abs(int i) => Math.Abs(i);
        public static int Min(int a, int b) => Math.Min(a, b);
        public static int Max(int a, int b) => Math.Max(a, b);
        public static float Max(float a, float b) => Math.Max(a, b);
    }

    /// <summary>Every frame is 0.02 s, so a frame's time and the physics step are the same.</summary>
    public static class Time
    {
        public static float deltaTime => 0.02f;
        public static float fixedDeltaTime => 0.02f;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>Unity's built-in layers and this project's user layers Player and Ground.</summary>
    public struct LayerMask
    {
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", "Player", "Ground" };
        public int value;
        public static int NameToLayer(string name) => Array.IndexOf(names, name);
        /// <summary>
        /// Adds the bits instead of OR-ing them, so a repeated name counts twice, and an unknown
        /// name (layer -1) adds 1 &lt;&lt; -1, the sign bit; Unity's GetMask ORs the bits and skips
        /// names it cannot find.
        /// </summary>
        public static int GetMask(params string[] layerNames) => layerNames.Sum(n => 1 << NameToLayer(n));
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new() { value = value };
    }

    /// <summary>Holds the parameters the scripts set; triggers stay set, as no controller consumes them.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<int, float> parameters = new();

        public static int StringToHash(string name)
        {
            int hash = 0;
            foreach (char c in name) hash = hash * 31 + c;
            return hash;
        }

        public void SetTrigger(int id) => parameters[id] = 1;
        public void SetFloat(int id, float value) => parameters[id] = value;
        public bool GetBool(int id) => GetFloat(id) != 0;
        public float GetFloat(int id) => parameters.GetValueOrDefault(id);
    }

    /// <summary>An orthographic camera looking along z from its transform.</summary>
    public class Camera : Behaviour
    {
        /// <summary>
        /// aspect stays 16:9 unless a script sets it; Unity's camera takes it from the screen or
        /// render target.
        /// </summary>
        public float orthographicSize = 5, aspect = 16f / 9;

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / (2 * orthographicSize * aspect) + 0.5f, (p.y - c.y) / (2 * orthographicSize) + 0.5f, p.z - c.z);
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
        public bool flipX;
    }

    public enum EventType { Repaint }

    /// <summary>The GUI event; the frame sends OnGUI with a Repaint only.</summary>
    public class Event
    {
        public static Event current { get; internal set; }
        public EventType type;
    }
}
