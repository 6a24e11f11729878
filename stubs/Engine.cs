// Stand-in for the Unity engine: maths, time, keys, physics, sound, animation and logs.
using System.Globalization;

namespace UnityEngine
{
#pragma warning disable CS0660, CS0661
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) => (this.x, this.y) = (x, y);

        public Vector2 normalized => x == 0 && y == 0 ? this : new Vector2(x / MathF.Sqrt(x * x + y * y), y / MathF.Sqrt(x * x + y * y));
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        internal float magnitude => MathF.Sqrt(Dot(this, this));
        internal Vector3 normalized => magnitude < 1e-5f ? zero : this * (1 / magnitude);
        internal float this[int i] => i == 0 ? x : i == 1 ? y : z;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);

        private static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        private static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

        // Turns direction a toward b by t of the angle between them, about the up axis when they are opposite.
        public static Vector3 Slerp(Vector3 a, Vector3 b, float t)
        {
            Vector3 from = a.normalized, to = b.normalized, axis = Cross(from, to).normalized;
            if (axis == zero) axis = up;
            float angle = MathF.Acos(Math.Clamp(Dot(from, to), -1f, 1f)) * t;
            // The result always has unit length, whereas Unity's Slerp also blends the two input
            // lengths.
            return from * MathF.Cos(angle) + Cross(axis, from) * MathF.Sin(angle);
        }

        public override string ToString() => $"({Round(x)}, {Round(y)}, {Round(z)})";
        private static string Round(float v) => (MathF.Round(v, 2) + 0f).ToString("0.##", CultureInfo.InvariantCulture);
    }

    public struct Color
    {
        /// <summary>
        /// red is the all-zero default here, not Unity's (1, 0, 0, 1).
        /// </summary>
        public static Color red => default;
    }

    public static class Time
    {
        public static float timeScale = 1f, deltaTime, time;
    }

    public enum KeyCode { A, D, E, S, W, Escape }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new(), down = new();
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    }

    public static class Random
    {
        private static readonly System.Random random = new();
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) => (this.origin, this.direction) = (origin, direction.normalized);
    }

    public struct RaycastHit
    {
        public BoxCollider collider;
    }

    public class BoxCollider : Component
    {
        public Vector3 center, size = new Vector3(1, 1, 1);
        internal Vector3 min => transform.position + center - size * 0.5f;
        internal Vector3 max => transform.position + center + size * 0.5f;
    }

    public static class Physics
    {
        private static IEnumerable<BoxCollider> Boxes() => GameObject.scene.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<BoxCollider>());

        // The nearest box that the ray meets within maxDistance, not one that it starts in.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            foreach (BoxCollider box in Boxes())
            {
                float enter = float.NegativeInfinity, exit = maxDistance;
                for (int i = 0; i < 3; i++)
                {
                    float near = (box.min[i] - ray.origin[i]) / ray.direction[i], far = (box.max[i] - ray.origin[i]) / ray.direction[i];
                    enter = MathF.Max(enter, MathF.Min(near, far));
                    exit = MathF.Min(exit, MathF.Max(near, far));
                }
                if (enter >= 0 && enter <= exit)
                {
                    hitInfo.collider = box;
                    maxDistance = enter;
                }
            }
            return hitInfo.collider is not null;
        }

        // True when the capsule, moved along direction by maxDistance, would touch a box grown by the radius.
        public static bool CapsuleCast(Vector3 point1, Vector3 point2, float radius, Vector3 direction, float maxDistance)
        {
            // Only the capsule's end position is tested, by its axis-aligned bounds, whereas Unity
            // sweeps the capsule along the whole path.
            Vector3 a = point1 + direction * maxDistance, b = point2 + direction * maxDistance;
            return Boxes().Any(box => Enumerable.Range(0, 3).All(i => MathF.Min(a[i], b[i]) < box.max[i] + radius && MathF.Max(a[i], b[i]) > box.min[i] - radius));
        }
    }

    // Named blank placeholders.
    public class AudioClip : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public void Play() => PlayOneShot(clip);
        /// <summary>
        /// Playing only writes the clip's name to the console; no sound is made.
        /// </summary>
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("♪ " + clip.name);
    }

    public class Camera : Component
    {
    }

    public class Animator : Component
    {
        internal readonly Dictionary<string, bool> parameters = new();
        public void SetBool(string name, bool value) => parameters[name] = value;
        /// <summary>
        /// A trigger stays set here, whereas Unity resets it once a transition consumes it.
        /// </summary>
        public void SetTrigger(string name) => parameters[name] = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Log(message);
        public static void LogError(object message) => Log(message);

        /// <summary>
        /// Draws nothing here; Unity shows the ray in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration)
        {
        }
    }
}
