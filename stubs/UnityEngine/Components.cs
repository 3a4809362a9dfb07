// Stand-in for Unity's built-in components and assets: sprites, materials, renderers, text meshes,
// 2D box colliders, audio and the orthographic main camera. Nothing is drawn or heard: EngineHost.Look
// prints what would be drawn and which sounds play.
namespace UnityEngine
{
    public class Sprite : Object { }
    public class AudioClip : Object { }
    public class Font : Object { }
    public class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
    }
    public class Material : Object
    {
        public Color color = Color.white;
        public Material() { }
        public Material(Shader shader) { name = shader.name; }
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class TextMesh : Component
    {
        public string text;
        public Color color = Color.white;
    }

    public class BoxCollider2D : Behaviour
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        private bool _bPlaying;
        /// <summary>Clips are blank, with no length: a one-shot sound ends as it starts, a loop plays until Stop.</summary>
        public bool isPlaying => _bPlaying && loop;
        public void Play() => _bPlaying = clip != null;
        public void Stop() => _bPlaying = false;
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1;
    }

    /// <summary>The main camera, orthographic over the 16 x 7.68 canvas at 100 pixels a unit.</summary>
    public class Camera
    {
        public static Camera main { get; } = new Camera();
        public float orthographicSize = 3.84f;
        public Vector3 position = new Vector3(8f, 3.84f, -10f);

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float fUnit = 2 * orthographicSize / Screen.height;
            return new Vector3(position.x + (p.x - Screen.width / 2f) * fUnit, position.y + (p.y - Screen.height / 2f) * fUnit, p.z);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
        public Color color = Color.white;
        public Font font;
        public int fontSize = 14;
        /// <summary>No font metrics here: each character counts as 0.6 of the font size.</summary>
        public float preferredWidth => (text ?? "").Length * fontSize * 0.6f;
        public float preferredHeight => fontSize * 1.2f;
    }

    public class Outline : Component
    {
        public Color effectColor = new Color(0, 0, 0, 0.5f);
    }
}
