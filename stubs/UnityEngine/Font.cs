// Stand-in for Unity 4's Font: an asset that text meshes refer to.
namespace UnityEngine
{
	public sealed class Font : Object
	{
	}
}
