// The engine's stand-in, not the engine: vectors, colours, time, random numbers, logging, input and
// saved values, written from what this project's scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Unity's Vector3 hashes its components, but this stub hashes every vector to 0.
    /// </summary>
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 down => new Vector3(0, -1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : zero;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        /// <summary>Equal within a hundred-thousandth, as float positions drift.</summary>
        public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object other) => other is Vector3 v && this == v;
        public override int GetHashCode() => 0;
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";

        public static Vector3 Cross(Vector3 a, Vector3 b) =>
            new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 toTarget = target - current;
            float distance = toTarget.magnitude;
            return distance <= maxDistanceDelta || distance == 0 ? target : current + toTarget * (maxDistanceDelta / distance);
        }

        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
    }

    /// <summary>A plain facing direction.</summary>
    public struct Quaternion
    {
        internal Vector3 facing;

        public static Quaternion identity => new Quaternion { facing = Vector3.forward };

        public static Quaternion LookRotation(Vector3 forward) =>
            forward == Vector3.zero ? identity : new Quaternion { facing = forward.normalized };
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white => new Color(1, 1, 1);
        public static Color green => new Color(0, 1, 0);
        public static Color red => new Color(1, 0, 0);
        public override string ToString() => $"RGBA({r:F2}, {g:F2}, {b:F2}, {a:F2})";
    }

    public static class Time
    {
        /// <summary>
        /// Each frame lasts a fixed 0.02 s in this stub, whereas Unity reports the measured frame
        /// time.
        /// </summary>
        public static float deltaTime => 0.02f;
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static void InitState(int seed) => random = new System.Random(seed);

        /// <summary>The top is excluded.</summary>
        public static int Range(int min, int max) => random.Next(min, max);

        /// <summary>
        /// NextDouble stays below 1, so max is never returned here, while Unity's float Range
        /// includes max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Mathf
    {
        public static int RoundToInt(float f) => (int)Math.Round(f);

        public static float Clamp01(float value) => Math.Clamp(value, 0, 1);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        /// <summary>
        /// Only the type name and message are written here, while Unity also logs the stack trace.
        /// </summary>
        public static void LogException(Exception exception) => Console.WriteLine(exception.GetType().Name + ": " + exception.Message);
    }

    public enum KeyCode
    {
        A, D, I, O, P, S, W,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha9,
        Keypad4, Keypad5, Keypad6, Keypad7, Keypad8,
    }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Host.Keys.Contains(key.ToString());

        public static bool GetKey(string name) => Host.Keys.Contains(name);

        /// <summary>The stand-in has no keyboard axes: the host steers through the on-screen joystick.</summary>
        public static float GetAxis(string axisName) => 0;
    }

    /// <summary>Kept in memory.</summary>
    public static class PlayerPrefs
    {
        /// <summary>
        /// Unity's PlayerPrefs keep their values between runs, but these are lost when the process
        /// ends.
        /// </summary>
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out int value) ? value : defaultValue;

        public static void SetInt(string key, int value) => values[key] = value;

        public static void DeleteAll() => values.Clear();
    }

    public static class Physics
    {
        /// <summary>The stand-in world has no colliders, so a ray hits nothing.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            return false;
        }
    }

    public struct RaycastHit
    {
        public Vector3 normal;
        public Transform transform;
    }

    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height)
        {
        }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class HideInInspector : Attribute
    {
    }
}
