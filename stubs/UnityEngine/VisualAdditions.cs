// Stand-in for the Unity engine: a renderer's material and where a material places its texture,
// a white texture, and GUI drawing. They keep what their callers set and draw nothing.
namespace UnityEngine
{
	public partial class Renderer
	{
		Material _material;
		// The renderer's own material, made on first use.
		public Material material { get { return _material ?? (_material = new Material()); } set { _material = value; } }
	}

	public partial class Material
	{
		public Vector2 mainTextureOffset { get; set; }
		public Vector2 mainTextureScale { get; set; } = Vector2.one;
	}

	public partial class Texture2D
	{
		static Texture2D _white;
		public static Texture2D whiteTexture { get { return _white ?? (_white = new Texture2D(4, 4)); } }
	}

	public static partial class GUI
	{
		public static Color color { get; set; } = Color.white;
		public static int depth { get; set; }
		public static void DrawTexture(Rect position, Texture image) { }
	}
}
