// A stand-in for the Unity engine, not the engine itself: value types, static services and the
// built-in components that the scripts and the example host call. Colliders only hold their
// shape, nothing is drawn, and a sound is a printed line.
using System;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator *(Vector3 v, float d)
        {
            return new Vector3(v.x * d, v.y * d, v.z * d);
        }

        public static float Distance(Vector3 a, Vector3 b)
        {
            return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
        }

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float distance = Distance(current, target);
            if (distance <= maxDistanceDelta) return target;
            float f = maxDistanceDelta / distance;
            return new Vector3(current.x + (target.x - current.x) * f, current.y + (target.y - current.y) * f, current.z + (target.z - current.z) * f);
        }

        public override string ToString()
        {
            return $"({x:0.00}, {y:0.00}, {z:0.00})";
        }
    }

    /// <summary>Only Euler angles in degrees: nothing is drawn here, so turns are added up as they come.</summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public Color(float r, float g, float b) : this(r, g, b, 1f)
        {
        }

        public static Color red { get { return new Color(1f, 0f, 0f); } }

        public override string ToString()
        {
            return $"RGBA({r:0.000}, {g:0.000}, {b:0.000}, {a:0.000})";
        }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static int Range(int min, int max)
        {
            return generator.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            return min + (float)generator.NextDouble() * (max - min);
        }
    }

    public static class Time
    {
        /// <summary>
        /// This stub fixes deltaTime at 0.02, unlike Unity, where deltaTime is the measured length
        /// of the last frame. Engine.Run counts its frames by this value.
        /// </summary>
        public static float deltaTime { get { return 0.02f; } }
    }

    public static class Application
    {
        /// <summary>
        /// This stub returns the current working directory, unlike Unity, which gives a
        /// per-application data folder, so save.xml is written wherever the program runs.
        /// </summary>
        public static string persistentDataPath { get { return Environment.CurrentDirectory; } }
    }

    public class WaitForSecondsRealtime
    {
        public float seconds;

        public WaitForSecondsRealtime(float time)
        {
            seconds = time;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public class Rigidbody : Component
    {
    }

    public class Material : Object
    {
        public Color color;
    }

    public class MeshRenderer : Component
    {
        public bool enabled = true;
        public Material[] materials = { new Material() };
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;

        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine("Sound: " + clip.name);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
        public Color color;
    }

    public class Image : Component
    {
        public Color color;
    }
}
