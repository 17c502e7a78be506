// Stand-in for the Unity engine (UnityEngine): the rendering, text and audio parts src/ touches; nothing is drawn.
namespace UnityEngine
{
    public class Shader : Object
    {
    }

    public class Texture : Object
    {
    }

    public class Material : Object
    {
        internal Material()
        {
        }

        public Material(Material source)
        {
            shader = source.shader;
            mainTexture = source.mainTexture;
        }

        public Shader shader { get; set; }
        public Texture mainTexture { get; private set; }
        /// <summary>
        /// Any property name sets mainTexture here; in Unity only the main texture property does,
        /// and other names set other textures.
        /// </summary>
        public void SetTexture(string propertyName, Texture texture) => mainTexture = texture;
    }

    public class MeshRenderer : Component
    {
        public Material material { get; set; } = new Material();
    }

    public class LineRenderer : Component
    {
        public Color startColor { get; set; }
        public Color endColor { get; set; }
    }

    public class TextMesh : Component
    {
        public string text { get; set; }
        public Color color { get; set; }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip { get; set; }
        public void Play() => Debug.Log("AudioSource plays " + clip?.name);
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }
}
