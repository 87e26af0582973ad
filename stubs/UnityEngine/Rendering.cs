// Stand-in for the Unity engine: textures, sprites, materials, renderers, cameras, particles, canvases (they hold values; nothing is drawn).
namespace UnityEngine
{
    public class Texture : Object { }
    public sealed class Texture2D : Texture
    {
        static Texture2D s_Black;
        public static Texture2D blackTexture => s_Black ?? (s_Black = new Texture2D { name = "BlackTexture" });
    }
    public sealed class Sprite : Object { }
    public class Material : Object
    {
        public Color color { get; set; } = Color.white;
    }
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        [field: SerializeField] public Material sharedMaterial { get; set; }
        // A unit cube mesh: the world box around the transform's position, sized by its world scale.
        public Bounds bounds => new Bounds(transform.position, transform.lossyScale);
    }
    public class MeshRenderer : Renderer { }
    public class Camera : Behaviour
    {
        [field: SerializeField] public float fieldOfView { get; set; } = 60f;
        [field: SerializeField] public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
    }
    public sealed class ParticleSystem : Component
    {
        [field: SerializeField] public Color startColor { get; set; } = Color.white;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }
    public sealed class Canvas : Behaviour
    {
        [field: SerializeField] public Camera worldCamera { get; set; }
        public static void ForceUpdateCanvases() { }
    }
    public sealed class CanvasGroup : Behaviour
    {
        [field: SerializeField] public float alpha { get; set; } = 1f;
    }
}
