// Stand-in for the Unity engine, not the engine: values, time, input and logging, only what src/ and the example call.
using System;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float f)
        {
            return new Vector3(a.x * f, a.y * f, a.z * f);
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return a + (b - a) * Math.Clamp(t, 0, 1);
        }

        internal float magnitude { get { return MathF.Sqrt(x * x + y * y + z * z); } }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public static readonly Quaternion identity = new Quaternion(0, 0, 0, 1);

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Transform transform;
    }

    public enum KeyCode { LeftShift }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class RequireComponent : Attribute
    {
        /// <summary>
        /// An empty attribute. In Unity, AddComponent on a script that carries it also adds the
        /// required component.
        /// </summary>
        public RequireComponent(Type type)
        {
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float time;
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        internal static void LogError(string message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public static class Application
    {
        public static bool quit;

        public static void Quit()
        {
            quit = true;
        }
    }

    // The host sets the mouse and the keys for each frame (PlayerLoop.Frame).
    public static class Input
    {
        public static Vector3 mousePosition;
        internal static int button = -1;
        internal static bool shift;

        public static bool GetMouseButtonDown(int b)
        {
            return button == b;
        }

        public static bool GetKey(KeyCode key)
        {
            // The key argument is ignored, so any key reads as the shift flag the host set. Unity
            // checks the key asked for.
            return shift;
        }
    }
}
