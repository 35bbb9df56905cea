// Stand-in for the Unity engine's MeshFilter and Mesh: the filter holds its mesh; meshes hold no geometry.
namespace UnityEngine
{
	public class Mesh : Object
	{
		public Mesh()
		{
			name = "";
		}
	}

	public class MeshFilter : Component
	{
		public Mesh mesh { get; set; }
	}
}
