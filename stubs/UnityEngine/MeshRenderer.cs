// Stand-in for Unity 4's MeshRenderer: the Renderer of a MeshFilter's mesh.
namespace UnityEngine
{
	public class MeshRenderer : Renderer
	{
	}
}
