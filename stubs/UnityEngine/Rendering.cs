// Stand-in for the Unity engine: renderers, materials, camera, text mesh and rect sizes. Nothing is
// drawn; these hold the values the scripts set and read.
namespace UnityEngine
{
	public class Material
	{
		public string name;
		public Vector2 mainTextureOffset;
		public Material(string name) { this.name = name; }
	}

	public class Renderer : Component
	{
		Material materialValue;
		public int sortingLayerID;
		public Material material
		{
			get { return materialValue ?? (materialValue = new Material("Default")); }
			set { materialValue = value; }
		}
		// A sprite one unit across, scaled with the object.
		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return new Bounds(new Vector3(System.Math.Abs(s.x), System.Math.Abs(s.y), System.Math.Abs(s.z)));
			}
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class RectTransform : Component
	{
		public Vector2 sizeDelta;
	}
}
