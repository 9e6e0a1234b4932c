// Stand-in for UnityEngine.Camera, Renderer, SpriteRenderer and Material: there is no drawing, only the state.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		// Screen (x, y) is world (x, y).
		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
	}

	public class Material : Object
	{
		public Vector2 mainTextureOffset;
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
		public string sortingLayerName = "Default";
		Material mMaterial;
		public Material material { get { return mMaterial ?? (mMaterial = new Material()); } set { mMaterial = value; } }
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
	}
}
