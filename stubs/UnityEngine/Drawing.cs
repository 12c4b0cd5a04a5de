// Stand-in for Unity's maths, drawing, sound and camera types. There is no renderer: these hold
// state, which Host.Show prints, and what a player would hear or see happen (a sound, particles)
// is printed on its own line.
using System;
using System.Globalization;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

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
        public static Vector3 one => new Vector3(1, 1, 1);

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

        /// <summary>
        /// Exact per-component test here; Unity's Vector3 == counts vectors closer than about 1e-5
        /// as equal.
        /// </summary>
        public static bool operator ==(Vector3 a, Vector3 b)
        {
            return a.x == b.x && a.y == b.y && a.z == b.z;
        }

        public static bool operator !=(Vector3 a, Vector3 b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Vector3 v && this == v;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(x, y, z);
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Mathf.Clamp01(t);
            return a + (b - a) * t;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00}, {2:0.00})", x, y, z);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white => new Color(1, 1, 1);
        public static Color black => new Color(0, 0, 0);
        public static Color green => new Color(0, 1, 0);
        public static Color red => new Color(1, 0, 0);
        public static Color blue => new Color(0, 0, 1);
        public static Color yellow => new Color(1, 0.92f, 0.016f);

        /// <summary>
        /// Exact test here; Unity's Color == treats colours that differ by a tiny amount as equal.
        /// </summary>
        public static bool operator ==(Color x, Color y)
        {
            return x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a;
        }

        public static bool operator !=(Color x, Color y)
        {
            return !(x == y);
        }

        public override bool Equals(object other)
        {
            return other is Color c && this == c;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(r, g, b, a);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "RGBA({0:0.000}, {1:0.000}, {2:0.000}, {3:0.000})", r, g, b, a);
        }
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * Clamp01(t);
        }

        public static float Clamp01(float value)
        {
            return value < 0f ? 0f : value > 1f ? 1f : value;
        }

        public static float Clamp(float value, float min, float max)
        {
            return value < min ? min : value > max ? max : value;
        }

        /// <summary>
        /// Halves go to the even number, as in Unity.
        /// </summary>
        public static float Round(float f)
        {
            return (float)Math.Round(f);
        }

        public static float Abs(float f)
        {
            return Math.Abs(f);
        }

        public static float Min(float a, float b)
        {
            return Math.Min(a, b);
        }

        public static float Max(float a, float b)
        {
            return Math.Max(a, b);
        }
    }

    public class Texture : Object
    {
        public virtual int width { get; }
        public virtual int height { get; }
    }

    public class Texture2D : Texture
    {
        readonly int w, h;
        readonly Color fill;
        Color[] pixels;

        /// <summary>
        /// Not Unity API: the host's blank placeholder in one colour.
        /// </summary>
        public Texture2D(int width, int height, Color colour)
        {
            w = width;
            h = height;
            fill = colour;
        }

        public override int width => w;
        public override int height => h;

        int Index(int x, int y)
        {
            return ((y % h + h) % h) * w + (x % w + w) % w;
        }

        // Coordinates outside the texture repeat, Unity's default wrap mode.
        public Color GetPixel(int x, int y)
        {
            return pixels == null ? fill : pixels[Index(x, y)];
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (pixels == null)
                pixels = Array.ConvertAll(new Color[w * h], _ => fill);
            pixels[Index(x, y)] = color;
        }

        /// <summary>
        /// Empty here; in Unity, Apply uploads the changed pixels to the graphics card, which
        /// SetPixel alone does not.
        /// </summary>
        public void Apply()
        {
        }

        protected override Object Clone()
        {
            Texture2D copy = (Texture2D)base.Clone();
            copy.pixels = pixels == null ? null : (Color[])pixels.Clone();
            return copy;
        }
    }

    public class Sprite : Object
    {
    }

    public class Material : Object
    {
        public Texture mainTexture;

        public Material()
        {
        }

        public Material(Material source)
        {
            name = source.name;
            mainTexture = source.mainTexture;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material shared;
        bool instanced;

        public Material sharedMaterial
        {
            get { return shared; }
            set
            {
                shared = value;
                instanced = false;
            }
        }

        /// <summary>
        /// The renderer's own copy, made on first read as in Unity.
        /// </summary>
        public Material material
        {
            get
            {
                if (!instanced && shared != null)
                {
                    shared = new Material(shared) { name = shared.name + " (Instance)" };
                    instanced = true;
                }
                return shared;
            }
            set { sharedMaterial = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        bool Audible => enabled && gameObject.activeInHierarchy;

        public void PlayOneShot(AudioClip clip)
        {
            if (Audible)
                Engine.Print("[sound] " + (clip ? clip.name : "none"));
        }

        public void Play()
        {
            if (Audible)
                Engine.Print("[sound] " + (clip ? clip.name : name) + " plays");
        }

        public void Stop()
        {
            Engine.Print("[sound] " + (clip ? clip.name : name) + " stops");
        }
    }

    public class ParticleSystem : Component
    {
        public void Play()
        {
            if (gameObject.activeInHierarchy)
                Engine.Print("[particles] " + name);
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Takes the first object tagged MainCamera whether or not its Camera is enabled; Unity
        /// returns the first enabled camera with that tag.
        /// </summary>
        public static Camera main
        {
            get
            {
                GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
                return go ? go.GetComponent<Camera>() : null;
            }
        }
    }
}
