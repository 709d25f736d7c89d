// Stand-in for the Unity engine, not Unity itself: values, maths, logging, immediate-mode GUI
// (recorded for the host's text screen), and blank placeholders for art, animation and sound.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        /// <summary>
        /// Any index other than 0 or 1 reads or writes z in this stub, whereas Unity throws for an
        /// index outside 0 to 2.
        /// </summary>
        public float this[int index]
        {
            get { return index == 0 ? x : index == 1 ? y : z; }
            set
            {
                if (index == 0) x = value;
                else if (index == 1) y = value;
                else z = value;
            }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public static Vector3 operator /(Vector3 a, float d)
        {
            return new Vector3(a.x / d, a.y / d, a.z / d);
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }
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

        public static Color white { get { return new Color(1, 1, 1, 1); } }
        public static Color red { get { return new Color(1, 0, 0, 1); } }
        public static Color blue { get { return new Color(0, 0, 1, 1); } }
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public static class Mathf
    {
        public static int Clamp(int value, int min, int max)
        {
            return value < min ? min : value > max ? max : value;
        }

        public static float Clamp01(float value)
        {
            return Math.Min(Math.Max(value, 0f), 1f);
        }

        public static float Floor(float f)
        {
            return (float)Math.Floor(f);
        }

        public static int CeilToInt(float f)
        {
            return (int)Math.Ceiling(f);
        }

        public static float Pow(float f, float p)
        {
            return (float)Math.Pow(f, p);
        }
    }

    public static class Random
    {
        private static System.Random random = new System.Random();

        public static float value { get { return (float)random.NextDouble(); } }

        public static int Range(int minInclusive, int maxExclusive)
        {
            return minInclusive < maxExclusive ? random.Next(minInclusive, maxExclusive) : minInclusive;
        }

        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("Error: " + message);
        }

        public static void LogException(Exception exception)
        {
            Console.Error.WriteLine(exception);
        }
    }

    public static class GUI
    {
        /// <summary>
        /// What OnGUI drew in the last frame, for the host's text screen.
        /// </summary>
        public static List<string> drawn = new List<string>();
        public static Color color = Color.white;
        public static int depth;
        public static GUISkin skin = new GUISkin();

        /// <summary>
        /// Position and image are ignored here; only the alpha of GUI.color is recorded, where
        /// Unity would draw the texture.
        /// </summary>
        public static void DrawTexture(Rect position, Texture image)
        {
            drawn.Add("overlay alpha " + color.a.ToString("0.00"));
        }

        public static void Label(Rect position, string text, GUIStyle style)
        {
            drawn.Add("label " + text);
        }
    }

    public static class GUILayout
    {
        public static void Label(string text, GUIStyle style)
        {
            GUI.drawn.Add("label " + text);
        }
    }

    public class GUISkin
    {
        public GUIStyle button = new GUIStyle();
    }

    public class GUIStyle
    {
        public Font font;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class SerializeField : Attribute
    {
    }

    /// <summary>
    /// Only these keys exist, numbered from zero, unlike Unity's KeyCode, whose values differ.
    /// </summary>
    public enum KeyCode
    {
        None,
        Return,
        UpArrow,
        DownArrow,
        F12
    }

    public enum FilterMode
    {
        Point,
        Bilinear
    }

    public class Texture : Object
    {
        public FilterMode filterMode = FilterMode.Bilinear;
    }

    public class Texture2D : Texture
    {
    }

    public class Material : Object
    {
        public Texture mainTexture = new Texture();
    }

    public class Font : Object
    {
        public Material material = new Material();
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool isPlaying;

        /// <summary>
        /// Play only sets isPlaying, which stays true in this stub, while in Unity it turns false
        /// when the clip ends.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
        }
    }

    public class Animator : Component
    {
        /// <summary>
        /// These records exist only in this stub: Unity's Animator exposes no such lists, and its
        /// triggers reset once used, while here they pile up.
        /// </summary>
        public Dictionary<string, int> integers = new Dictionary<string, int>();
        public List<string> triggers = new List<string>();

        public void SetInteger(string name, int value)
        {
            integers[name] = value;
        }

        public void SetTrigger(string name)
        {
            triggers.Add(name);
        }
    }
}
