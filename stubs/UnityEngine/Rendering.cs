// Stand-in for Unity's engine (Renderer, Material, Texture, Mesh, MeshFilter, Sprite, GUITexture, Light, RenderSettings):
// state only, nothing is drawn; only the members the game uses.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;

        Material m_material;
        // The renderer's own material (made on first use).
        public Material material { get => m_material ??= new Material(); set => m_material = value; }
    }

    public class Material : Object
    {
        public Texture mainTexture { get; set; }
        public Vector2 mainTextureScale { get; set; } = new Vector2(1, 1);
        public Vector2 mainTextureOffset { get; set; }
    }

    public class Sprite : Object { }

    public class Texture : Object { }

    public class Mesh : Object
    {
        public Vector2[] uv { get; set; } = new Vector2[0];
    }

    public class MeshFilter : Component
    {
        Mesh m_mesh;
        public Mesh mesh { get => m_mesh ??= new Mesh(); set => m_mesh = value; }
    }

    // An old 2D GUI element; pixelInset is its rectangle in pixels.
    public class GUITexture : Behaviour
    {
        public Rect pixelInset { get; set; }
    }

    public class Light : Behaviour { }

    public static class RenderSettings
    {
        public static Color ambientLight { get; set; }
    }
}
