// Stand-in for the Unity engine's value types, services and components that the scripts call.
// Physics is not simulated: the host sends the trigger and collision messages and sets each
// wheel's ground itself.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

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

        public static Vector3 up
        {
            get { return new Vector3(0f, 1f, 0f); }
        }

        public static Vector3 operator -(Vector3 v)
        {
            return new Vector3(-v.x, -v.y, -v.z);
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        /// <summary>
        /// Rotates about z, then x, then y, as Unity does.
        /// </summary>
        public static Quaternion Euler(Vector3 euler)
        {
            double h = Math.PI / 360.0;
            double sx = Math.Sin(euler.x * h), cx = Math.Cos(euler.x * h);
            double sy = Math.Sin(euler.y * h), cy = Math.Cos(euler.y * h);
            double sz = Math.Sin(euler.z * h), cz = Math.Cos(euler.z * h);

            return new Quaternion
            {
                x = (float)(cy * sx * cz + sy * cx * sz),
                y = (float)(sy * cx * cz - cy * sx * sz),
                z = (float)(cy * cx * sz - sy * sx * cz),
                w = (float)(cy * cx * cz + sy * sx * sz)
            };
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Time
    {
        /// <summary>
        /// 0 freezes scaled time, while Update still runs.
        /// </summary>
        public static float timeScale = 1f;
        public static float deltaTime;

        /// <summary>
        /// Scaled seconds since the run started.
        /// </summary>
        public static float time
        {
            get { return (float)Player.now; }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// Ints and strings by key, kept in a plain text file in the current folder.
    /// </summary>
    public static class PlayerPrefs
    {
        private const string FileName = "PlayerPrefs.txt";
        private static Dictionary<string, string> values;

        public static int GetInt(string key, int defaultValue)
        {
            string value;
            return Values().TryGetValue("int " + key, out value) ? int.Parse(value) : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Set("int " + key, value.ToString());
        }

        public static string GetString(string key, string defaultValue)
        {
            string value;
            return Values().TryGetValue("string " + key, out value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Set("string " + key, value);
        }

        public static void DeleteAll()
        {
            Values().Clear();
            Save();
        }

        private static Dictionary<string, string> Values()
        {
            // Unity keeps prefs in platform storage, not in a text file in the current folder.
            if (values == null)
            {
                values = File.Exists(FileName) ? File.ReadAllLines(FileName).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
            }

            return values;
        }

        private static void Set(string key, string value)
        {
            Values()[key] = value;
            // Every Set rewrites the whole file at once, unlike Unity, which keeps changes in
            // memory until PlayerPrefs.Save or quit.
            Save();
        }

        private static void Save()
        {
            File.WriteAllLines(FileName, values.Select(p => p.Key + "\t" + p.Value));
        }
    }

    public static class Application
    {
        /// <summary>
        /// Prints the link instead of opening it, unlike Unity.
        /// </summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("url: " + url);
        }

        /// <summary>
        /// Prints and clears Player.running but leaves the process running, unlike Unity's player,
        /// which exits.
        /// </summary>
        public static void Quit()
        {
            Console.WriteLine("quit");
            Player.running = false;
        }
    }

    /// <summary>
    /// Only Escape is defined, unlike Unity's full key list.
    /// </summary>
    public enum KeyCode
    {
        Escape = 27
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> released = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }

        /// <summary>
        /// True in the frame after the key was released.
        /// </summary>
        public static bool GetKeyUp(KeyCode key)
        {
            return released.Contains(key);
        }

        public static void Press(KeyCode key)
        {
            held.Add(key);
        }

        public static void Release(KeyCode key)
        {
            held.Remove(key);
            released.Add(key);
        }

        internal static void EndFrame()
        {
            released.Clear();
        }
    }

    public static class Resources
    {
        /// <summary>
        /// An asset named after the file when Resources/path.png ships beside the build, else null.
        /// </summary>
        public static T Load<T>(string path) where T : Object, new()
        {
            if (!File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png")))
            {
                return null;
            }

            return new T { name = Path.GetFileName(path) };
        }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// Prints the clip's name instead of playing audio, unlike Unity.
        /// </summary>
        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine("sound: " + clip.name);
        }
    }

    public class Animation : Behaviour
    {
        private string playing;

        /// <summary>
        /// Only records the name: there is no fade, and IsPlaying stays true for that name until
        /// another CrossFade, unlike Unity.
        /// </summary>
        public void CrossFade(string animation)
        {
            playing = animation;
        }

        public bool IsPlaying(string animation)
        {
            return playing == animation;
        }
    }

    public class Canvas : Behaviour
    {
    }

    public class Camera : Behaviour
    {
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class Collision
    {
    }

    public struct WheelHit
    {
        public Collider collider;
    }

    public class WheelCollider : Collider
    {
        /// <summary>
        /// What the wheel stands on, set by the host; null in the air.
        /// </summary>
        public Collider ground;

        public bool GetGroundHit(out WheelHit hit)
        {
            hit = new WheelHit { collider = ground };
            return ground != null;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }
}
