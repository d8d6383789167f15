// Stand-in for Unity, not the engine: value types, assets and the renderers and audio source the
// scripts use, with only the members they call.
namespace UnityEngine
{
    /// <summary>
    /// Vectors and colours as plain field structs, plus renderers and an audio source holding just
    /// the fields the scripts set.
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

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;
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

        public static Color white => new Color(1, 1, 1, 1);
        public static Color green => new Color(0, 1, 0, 1);
        public static Color red => new Color(1, 0, 0, 1);
        public static Color magenta => new Color(1, 0, 1, 1);
        public static Color blue => new Color(0, 0, 1, 1);

        public static Color operator +(Color a, Color b) => new Color(a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a);

        public override string ToString() => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
    }

    public class Material : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class MeshRenderer : Component
    {
        public Material sharedMaterial;
        bool instanced;

        // The first read gives this renderer its own copy of the shared material.
        public Material material
        {
            get
            {
                if (!instanced)
                {
                    sharedMaterial = new Material { name = sharedMaterial.name + " (Instance)" };
                    instanced = true;
                }
                return sharedMaterial;
            }
            set
            {
                sharedMaterial = value;
                instanced = true;
            }
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public int sortingOrder;
    }

    public class AudioSource : Behaviour
    {
        float level = 1;

        public AudioClip clip;
        public bool isPlaying { get; private set; }

        // Kept within 0..1.
        public float volume
        {
            get => level;
            set => level = System.Math.Clamp(value, 0f, 1f);
        }

        /// <summary>
        /// Play only marks the source as playing and nothing here ever clears that flag, whereas
        /// Unity plays the clip and turns isPlaying false once it ends.
        /// </summary>
        public void Play() => isPlaying = true;
    }
}
